using System;
using System.ServiceModel.Channels;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.ServiceInfrastructure.AuthProviders;
using ZalsaRen.InterAction.API.ServiceInfrastructure.AuthProviders.Configuration;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors.Authentication;

namespace ZalsaRen.InterAction.API.REST.Proxy.AuthProviders
{
    /// <summary>
    /// Creates the client authentication provider, its bindings and its message interceptors.
    /// </summary>
    internal static class ProviderFactory
    {
        /// <summary>
        /// Binding for a proxy of the given contract, made by the default provider.
        /// </summary>
        public static Binding CreateBinding<TRESTServiceContract>(string baseApiServerPath)
        {
            return CreateAuthenticationProvider().CreateBinding<TRESTServiceContract>(baseApiServerPath);
        }

        public static ClientAuthenticationProviderBase CreateAuthenticationProvider()
        {
            return new DefaultClientAuthenticationProvider(string.Empty);
        }

        /// <summary>
        /// An interceptor that signs requests for the given credentials.
        /// </summary>
        public static AuthenticationMessageInterceptorBase InstantiateAuthenticationInterceptor(string baseApiServerPath, string userName, string password, AuthenticationType authenticationType)
        {
            var interceptor = new ClientAuthenticationInterceptor(baseApiServerPath, new ClientAuthProviderConfig());
            // a server that takes Windows users by signed header reads their sign-in as WindowsUsingHMAC
            CoreAuthenticationOptions serverMode;
            if (authenticationType == AuthenticationType.Windows
                && Enum.TryParse(BehaviorConstants.APIAuthenticationMethodForClient, true, out serverMode)
                && (serverMode == CoreAuthenticationOptions.WINDOWSHMAC || serverMode == CoreAuthenticationOptions.INTERACTIONHMACORWINDOWSHMAC))
            {
                authenticationType = AuthenticationType.WindowsUsingHMAC;
            }
            interceptor.AuthenticateRequest(userName, password, authenticationType.ToString());
            return interceptor;
        }
    }
}
