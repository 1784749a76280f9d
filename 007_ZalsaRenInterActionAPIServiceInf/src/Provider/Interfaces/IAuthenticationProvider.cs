/*
 * Contract for an authentication component that is initialized against a WCF service host and an
 * init string, and then yields an IAuthorizationPolicy.
 */
using System.IdentityModel.Policy;
using System.ServiceModel;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure.Provider.Interfaces
{
    public interface IAuthenticationProvider
    {
        IAuthorizationPolicy GetAuthenticationPolicy();

        void Initialize(ServiceHostBase serviceHostBase, string initString);
    }
}
