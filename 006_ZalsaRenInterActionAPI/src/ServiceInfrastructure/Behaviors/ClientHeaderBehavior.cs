using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors
{
    /// <summary>
    /// Client operation behavior that sends one HTTP header with the requests of the channel. One
    /// instance is shared by the operations it is added to and inspects the channel's messages
    /// once.
    /// </summary>
    public abstract class ClientHeaderBehavior : IOperationBehavior, IClientMessageInspector
    {
        private readonly string m_HeaderName;

        protected ClientHeaderBehavior(string headerName)
        {
            m_HeaderName = headerName;
        }

        /// <summary>
        /// Value sent with the request; null sends no header.
        /// </summary>
        protected abstract string HeaderValue { get; }

        public void ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation)
        {
            if (!clientOperation.Parent.MessageInspectors.Contains(this))
            {
                clientOperation.Parent.MessageInspectors.Add(this);
            }
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            string value = HeaderValue;
            if (value != null)
            {
                object property;
                if (!request.Properties.TryGetValue(HttpRequestMessageProperty.Name, out property))
                {
                    property = new HttpRequestMessageProperty();
                    request.Properties.Add(HttpRequestMessageProperty.Name, property);
                }
                ((HttpRequestMessageProperty)property).Headers[m_HeaderName] = value;
            }
            return null;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
        }

        public void AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
        {
        }

        public void Validate(OperationDescription operationDescription)
        {
        }
    }
}
