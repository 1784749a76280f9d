/*
 * Reads the authentication settings from the application defaults once, in Initialize, and uses
 * them in two places. It adds an AuthServiceBehavior, built from the auth method and the session
 * timeout, to the host's description. It also keeps the auth method and trusted accounts in fields
 * that GetAuthenticationPolicy passes to a new HMacAuthPolicy on each call. Initialize must
 * therefore run before GetAuthenticationPolicy; CreateAuthenticationProviders does this before
 * handing the provider out.
 */
using System.Collections.Generic;
using System.IdentityModel.Policy;
using System.ServiceModel;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors.Authentication;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Provider;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Provider.Interfaces;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors.AuthenticationProvider
{
    /// <summary>
    /// Sets up HMAC authentication on a service host from the application defaults: the message inspector
    /// (APIAuthMethod, APISessionTimeoutInMinutes) and the authorization policy (trusted service accounts).
    /// </summary>
    public class AuthenticationProvider : IAuthenticationProvider
    {
        private string m_AuthMethod;
        private string m_TrustedUsersForWindowsHmac;

        public static IList<IAuthenticationProvider> CreateAuthenticationProviders(ServiceHostBase serviceHostBase)
        {
            var provider = new AuthenticationProvider();
            // initString is not read by Initialize, so passing null is enough.
            provider.Initialize(serviceHostBase, null);
            return new List<IAuthenticationProvider> { provider };
        }

        public void Initialize(ServiceHostBase serviceHostBase, string initString)
        {
            m_AuthMethod = InfrastructureProviders.GetAppDefault(InterActionConstants.ApplicationDefaultId.APIAuthMethod, true);
            // Read as not required, so this field can be null or empty and is passed to the policy
            // as it is.
            m_TrustedUsersForWindowsHmac = InfrastructureProviders.GetAppDefault(InterActionConstants.ApplicationDefaultId.ApiRestServerTrustedSvcAccounts, false);
            // int.Parse throws a FormatException if the stored timeout is not a whole number, so
            // the host fails during set-up.
            int tokenTimeoutInMinutes = int.Parse(InfrastructureProviders.GetAppDefault(InterActionConstants.ApplicationDefaultId.APISessionTimeoutInMinutes, true));

            serviceHostBase.Description.Behaviors.Add(new AuthServiceBehavior(m_AuthMethod, tokenTimeoutInMinutes));
        }

        public IAuthorizationPolicy GetAuthenticationPolicy()
        {
            return new HMacAuthPolicy(m_AuthMethod, m_TrustedUsersForWindowsHmac);
        }
    }
}
