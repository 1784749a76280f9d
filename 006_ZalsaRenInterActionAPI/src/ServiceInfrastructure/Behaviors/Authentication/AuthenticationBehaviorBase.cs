using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors.Authentication
{
    /// <summary>
    /// Base of the endpoint behaviors that hook client authentication into a proxy's channel;
    /// they act on the client side only.
    /// </summary>
    public abstract class AuthenticationBehaviorBase : IEndpointBehavior
    {
        public virtual void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public abstract void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime);

        public virtual void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public virtual void Validate(ServiceEndpoint endpoint)
        {
        }
    }
}
