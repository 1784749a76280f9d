using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.REST.Proxy;
using ZalsaRen.InterAction.API.REST.Proxy.AuthProviders;
using ZalsaRen.InterAction.API.ServiceInfrastructure.AuthProviders;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors.Authentication
{
    /// <summary>
    /// Default implementation for client authentication behavior.
    /// </summary>
    public class DefaultClientAuthenticationBehavior : AuthenticationBehaviorBase
    {
        /// <summary>
        /// Contract names are compared by simple type name, so any interface with these names, in
        /// any namespace, skips the interceptor.
        /// </summary>
        private const string IConfigurationService_Name = "IConfigurationService";
        private const string IUnauthenticatedService_Name = "IUnauthenticatedService";

        private readonly ClientAuthenticationInterceptor m_ClientAuthInterceptor;

        /// <summary>
        /// Constructs the client interceptor to be used in the proxy.
        /// </summary>
        /// <param name="baseApiServerPath">Base path for API server as /ZalsaRen/InterAction/API/6.12</param>
        /// <param name="userName">Active user name used to query API.</param>
        /// <param name="password">Api authentication password</param>
        /// <param name="authType">Type of authentication of the fields</param>
        public DefaultClientAuthenticationBehavior(string baseApiServerPath, string userName, string password,
                                                   AuthenticationType authType)
        {
            // For Windows authentication with no user name, the current Windows user name is used
            // so the signed header has one.
            if (authType == AuthenticationType.Windows && string.IsNullOrEmpty(userName))
            {
                userName = AuthHelper.RetrieveCurrentWindowsUserName();
            }

            // The cast yields null if the factory returns another interceptor type, and that null
            // would later be added as an inspector.
            m_ClientAuthInterceptor = InstantiateAuthenticationInterceptor(baseApiServerPath, userName, password, authType);
        }

        /// <summary>
        /// Implementation of Client Behavior.
        /// </summary>
        /// <param name="endpoint">The endpoint with which to apply the behavior.</param>
        /// <param name="clientRuntime">The client stub runtime to modify.</param>
        /// <remarks>
        /// Especific to client side.This methos first checks whether the contract is Configuration or Unauthenticated and if it isn't the case only it adds the client message inspector.
        /// </remarks>
        public override void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            string contractTypeName = endpoint.Contract.ContractType.Name;
            // The configuration and unauthenticated contracts get no auth headers; they must work
            // before auth settings are known.
            if (!IConfigurationService_Name.Equals(contractTypeName) && !IUnauthenticatedService_Name.Equals(contractTypeName))
            {
                clientRuntime.MessageInspectors.Add(m_ClientAuthInterceptor);
            }
        }

        /// <summary>
        /// Instantiates the message interceptor that will be used by the proxy
        /// for authentication functions.
        /// </summary>
        /// <param name="baseApiServerPath">Base path for API server as /ZalsaRen/InterAction/API/6.12</param>
        /// <param name="userName">Active user name used to query API.</param>
        /// <param name="password">Api authentication password</param>
        /// <param name="authType">Type of authentication of the fields</param>
        /// <returns>Authentication interceptor to be hooked up with client endpoint</returns>
        private ClientAuthenticationInterceptor InstantiateAuthenticationInterceptor(string baseApiServerPath, string userName, string password, AuthenticationType authType)
        {
            return ProviderFactory.InstantiateAuthenticationInterceptor(baseApiServerPath, userName, password, authType) as ClientAuthenticationInterceptor;
        }
    }
}
