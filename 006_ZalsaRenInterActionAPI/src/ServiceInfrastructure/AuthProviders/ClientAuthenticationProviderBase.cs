using System.ServiceModel.Channels;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors.Authentication;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure.AuthProviders
{
    /// <summary>
    /// Base of the client authentication providers: each gives the endpoint behavior that
    /// authenticates a connection's requests and the binding its proxies use.
    /// </summary>
    public abstract class ClientAuthenticationProviderBase
    {
        /// <summary>
        /// The initialization string is for providers that need settings; Initialize applies them.
        /// </summary>
        protected ClientAuthenticationProviderBase(string initializationString)
        {
        }

        public abstract void Initialize();

        public abstract AuthenticationBehaviorBase GetAuthenticationBehavior(
            IConnection connection, string baseApiServerPath, AuthenticationType authenticationType,
            string connectionUserName, string connectionPassword);

        public abstract Binding CreateBinding<TRESTServiceContract>(string baseApiServerPath);
    }
}
