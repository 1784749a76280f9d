using System;
using System.ServiceModel.Web;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure
{
    /// <summary>
    /// Service host the REST service factory creates for each service type; the factory adds the
    /// endpoints and behaviors itself.
    /// </summary>
    public class IaWebServiceHost : WebServiceHost
    {
        public IaWebServiceHost(Type serviceType, params Uri[] baseAddresses)
            : base(serviceType, baseAddresses)
        {
        }
    }
}
