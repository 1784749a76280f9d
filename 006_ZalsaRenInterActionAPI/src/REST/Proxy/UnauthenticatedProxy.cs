using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.REST.Proxy.RestConsumer;
using ZalsaRen.InterAction.API.Transport.MockObjects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer;
using System.Reflection;

namespace ZalsaRen.InterAction.API.REST.Proxy
{
    /// <summary>
    /// A proxy to the unauthenticated service operations exposed in the service API.
    /// </summary>
    public class UnauthenticatedProxy : ProxyBase<IUnauthenticatedService>
    {
        /// <summary>
        /// All calls here pass a null connection, so no user credentials are attached.
        /// </summary>
        private const string ServicePath = "UnauthenticatedService.svc";

        #region Construstors

        public UnauthenticatedProxy()
        {
            // Must stay in the constructor body so the calling assembly is the one creating the
            // proxy.
            ClientApiAssemblyVersion = Assembly.GetCallingAssembly().GetName().Version;
            Initialize(new ProxySettings() { RelativeServiceUriPath = ServicePath });
        }

        public UnauthenticatedProxy(string uri)
        {
            ClientApiAssemblyVersion = Assembly.GetCallingAssembly().GetName().Version;
            Initialize(new ProxySettings() { ApiRestBaseUri = uri, RelativeServiceUriPath = ServicePath });
        }

        #endregion Construstors

        /// <summary>
        /// Check to see if the server is up. Typically, this is just used as a bootstrap to make sure the server is up
        /// and running. There isn't anything returned in this operation.
        /// </summary>
        /// <returns></returns>
        public HealthCheckResponse HealthCheck()
        {
            // Suitable as a first call to confirm the server answers before any authenticated
            // work.
            var healthCheckResponse =  InvokeRestService(null, () => m_RESTService.HealthCheck());
            return healthCheckResponse;
        }

        /// <summary>
        /// Operation returns a List of log configuration objects based on search criteria
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="searchCriteria"></param>
        /// <returns></returns>
        public FindLogConfigurationResponse FindLogConfiguration(IConnection connection, LogConfigurationSearchCriteriaData searchCriteria)
        {
            // The connection argument is ignored; null is sent, so the call is always made without
            // credentials.
            return InvokeRestService(null, () => m_RESTService.FindLogConfiguration(searchCriteria));
        }

        /// <summary>
        /// This operation returns single log configuration object.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="logConfigurationId"></param>
        /// <returns></returns>
        public FindLogConfigurationResponse GetLogConfiguration(IConnection connection, string logConfigurationId)
        {
            // As with FindLogConfiguration, the connection parameter is not used.
            return InvokeRestService(null, () => m_RESTService.GetLogConfiguration(logConfigurationId));
        }

        /// <summary>
        /// This is a fake method to test MockObjects, it is never actually called, and specifically tests the round trip of empty values
        /// </summary>
        /// <returns></returns>
        public MockAndrewResponse MockObjectWithValueTypes(MockSally input)
        {
            return InvokeRestService(null, () => m_RESTService.MockObjectWithValueTypes(input));
        }

    }
}
