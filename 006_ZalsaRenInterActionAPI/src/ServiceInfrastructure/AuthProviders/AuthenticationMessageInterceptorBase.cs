using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using ZalsaRen.InterAction.API.ServiceInfrastructure.AuthProviders.Configuration;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure.AuthProviders
{
    /// <summary>
    /// Base of the client message inspectors that put authentication data on outgoing HTTP
    /// requests.
    /// </summary>
    public abstract class AuthenticationMessageInterceptorBase : IClientMessageInspector
    {
        /// <summary>
        /// Derived interceptors keep what they need of the base URI and configuration.
        /// </summary>
        protected AuthenticationMessageInterceptorBase(string baseApiRestServerUri, ClientAuthProviderConfig configElement)
        {
        }

        /// <summary>
        /// Stores the credentials the following requests are authenticated with.
        /// </summary>
        public abstract void AuthenticateRequest(string userName, string password, string authType);

        public abstract Binding GetBindingConfiguration<TRESTServiceContract>(string restServiceBasePath);

        public virtual object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            OnBeforeSendRequest(ref request, channel);
            return null;
        }

        public virtual void AfterReceiveReply(ref Message reply, object correlationState)
        {
        }

        protected abstract void OnBeforeSendRequest(ref Message request, IClientChannel channel);

        /// <summary>
        /// Sets an HTTP header of the request, replacing one of the same name.
        /// </summary>
        protected void AddHttpMessageHeader(Message request, string name, string value)
        {
            FindHttpProperty(request, true).Headers[name] = value;
        }

        /// <summary>
        /// The request's HTTP property; when it has none, a new one is added if create is true,
        /// else null is returned.
        /// </summary>
        protected HttpRequestMessageProperty FindHttpProperty(Message request, bool create)
        {
            object property;
            if (request.Properties.TryGetValue(HttpRequestMessageProperty.Name, out property))
            {
                return (HttpRequestMessageProperty)property;
            }

            if (!create)
            {
                return null;
            }

            var httpProperty = new HttpRequestMessageProperty();
            request.Properties.Add(HttpRequestMessageProperty.Name, httpProperty);
            return httpProperty;
        }
    }
}
