#region
using System;
using System.Security.Permissions;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.REST.Proxy.AuthProviders;

using ZalsaRen.InterAction.API.ServiceInfrastructure.RestToolkit;
#endregion

namespace ZalsaRen.InterAction.API.REST.Proxy.RestConsumer
{
    /// <summary>
    /// Channel factory that attaches the caller's credentials as an authentication behavior to the
    /// endpoint just before the channel opens.
    /// </summary>
    internal class IaWebChannelFactory<TChannel> : WebChannelFactory<TChannel>
        where TChannel : class
    {
        private IConnection m_Connection;
        private string m_BaseApiPath;
        private WebHttpBinding m_Binding;

        /// <summary>
        /// The base address is parsed into a Uri here, so a malformed or null path throws at
        /// construction rather than at open. The binding is given to the base as well, so no
        /// client endpoint is looked up in the configuration file (Mono requires one otherwise).
        /// </summary>
        public IaWebChannelFactory(string baseApiRestServerPath, IConnection connectionToUse, WebHttpBinding binding)
            : base(binding, new Uri(baseApiRestServerPath))
        {
            m_BaseApiPath = baseApiRestServerPath;
            m_Connection = connectionToUse;
            m_Binding = binding;
        }

        /// <summary>
        /// Runs once per factory open. The password is read before the endpoint check, so a
        /// reflection failure surfaces even when no endpoint exists.
        /// </summary>
        protected override void OnOpening()
        {
            var password = GetPassword();

            var authProvider = ProviderFactory.CreateAuthenticationProvider();

            if (Endpoint != null)
            {
                var clientApiUserName = string.Empty;

                // Defaults apply only when no connection is given: secure-hash authentication with
                // an empty user name and empty password.
                var authenticationType = AuthenticationType.InteractionSecureHash;

                if (m_Connection != null)
                {
                    //The following logic permits for "derived types"
                    clientApiUserName = m_Connection.UserName;
                    authenticationType = m_Connection.AuthenticationMethod;
                }

                var authBehavior =
                    authProvider.GetAuthenticationBehavior(m_Connection, m_BaseApiPath, authenticationType, clientApiUserName, password);

                // The supplied binding replaces whatever binding the endpoint had, so it must be
                // set here and not earlier.
                Endpoint.Binding = m_Binding;
                Endpoint.Behaviors.Add(authBehavior);

                // A web HTTP behavior is added only if none is present, because an endpoint
                // holding two would fail at open.
                if (Endpoint.Behaviors.Find<WebHttpBehavior>() == null)
                {

                    Endpoint.Behaviors.Add(new IaWebHttpBehavior());

                }
            }

            base.OnOpening();
        }

        /// <summary>
        /// Returns an empty string for a null connection. With reflection, a missing or non-string
        /// Password property gives null.
        /// </summary>
        private string GetPassword()
        {
            var password = string.Empty;

            if (m_Connection is IPasswordAccessibility)
            {
                password = (m_Connection as IPasswordAccessibility).Password;
            }
            else if (m_Connection != null)
            {
                //IN cases where the Connection is not derived from the IConnection base class, but is of a type assignable from the
                //Assembly (as is the case with  the API), Reflection is required to access a typically hidden property!

                new ReflectionPermission(PermissionState.Unrestricted).Assert();

                password = ReflectionTools.GetPropertyValue(m_Connection, "Password") as string;
            }
            return password;
        }
    }
}
