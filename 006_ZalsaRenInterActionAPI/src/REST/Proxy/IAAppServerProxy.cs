/*
 * Wraps calls to an IIAAppServerService endpoint through ProxyBase. Each constructor records the
 * calling assembly's version and then calls Initialize once with settings that hold the service
 * path and, optionally, a base uri. ExecuteIAAppServerMethod hands the connection and a deferred
 * service call to InvokeRestService.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer;
using System.Reflection;
using ZalsaRen.InterAction.API.Transport.Objects;

// ReSharper disable once CheckNamespace

namespace ZalsaRen.InterAction.API.REST.Proxy
{
	/// <summary>
	/// IAAppServer RESTally Service Proxy.
	/// </summary>
	public class IAAppServerProxy : ProxyBase<IIAAppServerService>
	{
        #region Constants
		private const string ServicePath = "IAAppServerService.svc";
		#endregion

        #region Constructors
        public IAAppServerProxy()
        {
            // GetCallingAssembly gives the assembly whose code invoked this constructor, so the
            // recorded version is the caller's, not this library's.
            ClientApiAssemblyVersion = Assembly.GetCallingAssembly().GetName().Version;

            // Initialize
            Initialize(new ProxySettings { RelativeServiceUriPath = ServicePath });
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one fills ApiRestBaseUri from the argument.
        /// </summary>
        public IAAppServerProxy(string uri)
        {
            ClientApiAssemblyVersion = Assembly.GetCallingAssembly().GetName().Version;

            // Initialize
            Initialize(new ProxySettings { ApiRestBaseUri = uri, RelativeServiceUriPath = ServicePath });
        }
        #endregion

		/// <summary>
		/// Executes the specified request.
		/// </summary>
		public ExecuteIAAppServerMethodResponse ExecuteIAAppServerMethod(IConnection connection, ExecuteIAAppServerMethodRequest request)
		{
			// The lambda delays the m_RESTService call so that InvokeRestService runs it with the
			// given connection.
			return InvokeRestService(
				connection,
				new ServiceCaller<ExecuteIAAppServerMethodResponse>( () =>
					m_RESTService.ExecuteIAAppServerMethod(request)));
		}
	}
}
