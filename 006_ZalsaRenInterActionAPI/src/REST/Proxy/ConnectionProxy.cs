using System.Reflection;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.Authentication;

// ReSharper disable once CheckNamespace

namespace ZalsaRen.InterAction.API.REST.Proxy
{
	/// <summary>
	/// RESTally REST Service Proxy.
	/// </summary>
	public class ConnectionProxy : ProxyBase<IConnectionService>
	{
		#region Constants

		/// <summary>
		/// This path sits under an Authentication folder, unlike the other services.
		/// </summary>
		private const string servicePath = "Authentication/ConnectionService.svc";

		#endregion

        #region Constructors
        public ConnectionProxy()
        {
            // GetCallingAssembly gives the assembly that called this constructor, so a different
            // caller can report a different version.
            ClientApiAssemblyVersion = Assembly.GetCallingAssembly().GetName().Version;

			// Initialize
			var settings = CreateProxySettings();
			Initialize(settings);
        }

        public ConnectionProxy(string uri)
        {
            ClientApiAssemblyVersion = Assembly.GetCallingAssembly().GetName().Version;

			// Initialize
			var settings = CreateProxySettings();
			// Set before Initialize, so the base uri is in place before the proxy is built.
			settings.ApiRestBaseUri = uri;
			Initialize(settings);
        }

		/// <summary>
		/// This is shared by both constructors so the service path is set in one place.
		/// </summary>
		private static ProxySettings CreateProxySettings()
		{
			return new ProxySettings { RelativeServiceUriPath = servicePath };
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Verifies that session is valid based on the specified InterAction client name.
		/// </summary>
		/// <param name="accountName">An identifier provided by the caller that the web service can use to differentiate between different web services.</param>
		public AuthenticateSessionResponse AuthenticateInterActionSession(
            IConnection connection,
			string accountName)
		{
			return InvokeRestService(
					connection, 
					new ServiceCaller<AuthenticateSessionResponse>(() => 
							m_RESTService.AuthenticateInterActionSession(accountName)));
		}

		/// <summary>
		/// Verifies a windows login.
		/// </summary>
		public AuthenticateSessionResponse AuthenticateWindowsSession(IConnection connection)
		{
			return InvokeRestService(
					connection, 
					new ServiceCaller<AuthenticateSessionResponse>(() => 
							m_RESTService.AuthenticateWindowsSession()));
		}

		#endregion

		#region Proxy For Methods

		/// <summary>
		/// For multi-user licenses, this retrieves a list of all users that
		/// have proxy rights for the currently logged in user.
		/// Multi-user licenses are Unlimited Client Access and Concurrent Client Access.
		/// </summary>
        /// <param name="connection">Connection</param>
        /// <param name="searchCriteria">Proxy For user search criteria.</param>
        /// <returns>Transport structure containing a list of all users who can proxy for the logged in user.</returns>
		public FindProxyUsersResponse FindProxyUsers(
            IConnection connection,
            ProxyForSearchCriteriaData searchCriteria)
		{
			return InvokeRestService(
					connection, 
					new ServiceCaller<FindProxyUsersResponse>(() => 
							m_RESTService.FindProxyUsers(searchCriteria)));
		}

		/// <summary>
        /// Gets proxy rights for the currently logged in user. This method can only be called after a user has been authenticated.
		/// </summary>
        /// <param name="connection">Connection</param>
        /// <returns>Returns proxy for information for the logged in user.</returns>
		/// <param name="proxyUserId">ID of the user to proxy.</param>
		public GetProxyForResponse GetProxyFor(
            IConnection connection,
            string proxyUserId)
		{
			return InvokeRestService(
					connection, 
					new ServiceCaller<GetProxyForResponse>(() =>
							m_RESTService.GetProxyFor(proxyUserId)));
		}

		#endregion
	}
}
