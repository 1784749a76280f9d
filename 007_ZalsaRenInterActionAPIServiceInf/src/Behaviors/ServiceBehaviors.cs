using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors
{
    /// <summary>
    /// Service behaviors the server adds at start-up: lockout when the APIMethodsLockout default is on,
    /// custom logging when a performance or trace log configuration exists, performance logging always.
    /// Their dispatch logic is not part of this project; they change nothing in the service.
    /// </summary>
    public abstract class MarkerServiceBehavior : IServiceBehavior
    {
        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }
    }

    public class LockoutServiceBehavior : MarkerServiceBehavior
    {
    }

    public class CustomLogServiceBehavior : MarkerServiceBehavior
    {
    }

    public class PerformanceLogServiceBehavior : MarkerServiceBehavior
    {
    }
}
