using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors
{
    /// <summary>
    /// Service behaviors the REST host adds at start-up (lockout when APIMethodsLockout is on,
    /// message logging when a Performance or Trace log configuration exists, performance logging
    /// always). They add nothing to the dispatch path: performance data is gathered per request by
    /// BaseService, and logging by the reply formatter.
    /// </summary>
    public abstract class PassiveServiceBehavior : IServiceBehavior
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

    public class LockoutServiceBehavior : PassiveServiceBehavior
    {
    }

    public class CustomLogServiceBehavior : PassiveServiceBehavior
    {
    }

    public class PerformanceLogServiceBehavior : PassiveServiceBehavior
    {
    }
}
