using System.ServiceModel.Channels;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.ServiceInfrastructure.AuthProviders;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors.Authentication;

namespace ZalsaRen.InterAction.API.REST.Proxy.AuthProviders
{
    /// <summary>
    /// Default built-in client authentication provider.It spawns the default concrete classes based on the transport.
    /// </summary>
    internal class DefaultClientAuthenticationProvider : ClientAuthenticationProviderBase
    {
        /// <summary>
        /// CONSTRUCTOR.
        /// </summary>
        /// <param name="initializationString">Initialization string.</param>
        public DefaultClientAuthenticationProvider(string initializationString)
            : base(initializationString)
        {
        }

        /// <summary>
        /// Not used
        /// </summary>
        public override void Initialize()
        {
        }

        /// <summary>
        /// Instantiates the ClientAuthenticationBehavior implementation.
        /// </summary>
        /// <param name="connection">Connection instance. Using credentials on the connection to connect to</param>
        /// <param name="baseApiServerPath">Base path for API server as /ZalsaRen/InterAction/API/6.12</param>
        /// <param name="authenticationType">Type of authentication used by the connection.</param>
        /// <param name="connectionUserName">User name of the connection.</param>
        /// <param name="connectionPassword">Password of the connection.</param>
        /// <returns>Instance of the new DefaultClientAuthenticationBehavior.</returns>
        public override AuthenticationBehaviorBase GetAuthenticationBehavior(
            IConnection connection, string baseApiServerPath, AuthenticationType authenticationType,
            string connectionUserName, string connectionPassword)
        {
            // With no connection the behavior has empty credentials and AnonymousAllowed, whatever
            // the credentials passed in.
            var authBehaviorInstance = connection == null ?
                new DefaultClientAuthenticationBehavior(baseApiServerPath, string.Empty, string.Empty, AuthenticationType.AnonymousAllowed) :
                new DefaultClientAuthenticationBehavior(baseApiServerPath, connectionUserName, connectionPassword, authenticationType);

            return authBehaviorInstance;
        }

        /// <summary>
        /// Builds an instance of binding used by the proxy class by generic type based factory.
        /// </summary>
        /// <typeparam name="TRESTServiceContract">Type of REST service contract that client wants</typeparam>
        /// <param name="baseApiServerPath">Base path for API server as /ZalsaRen/InterAction/API/6.12</param>
        /// <returns>Common binding configuration for Http</returns>
        public override Binding CreateBinding<TRESTServiceContract>(string baseApiServerPath)
        {
            // The binding comes from an anonymous interceptor; only its binding setup is used, so
            // no credentials are needed here. That setup can also fetch settings from the server
            // on first use.
            var binding =
                ProviderFactory.InstantiateAuthenticationInterceptor(baseApiServerPath, string.Empty, string.Empty,
                    AuthenticationType.AnonymousAllowed).
                    GetBindingConfiguration<TRESTServiceContract>(baseApiServerPath);

            return binding;
        }
    }
}
