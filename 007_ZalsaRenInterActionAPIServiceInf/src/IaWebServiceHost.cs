using System;
using System.ServiceModel.Web;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure
{
    /// <summary>
    /// Service host of the REST services; endpoints and behaviors are added by the server's host factory.
    /// </summary>
    public class IaWebServiceHost : WebServiceHost
    {
        public IaWebServiceHost(Type serviceType, params Uri[] baseAddresses) : base(serviceType, baseAddresses)
        {
        }
    }
}
