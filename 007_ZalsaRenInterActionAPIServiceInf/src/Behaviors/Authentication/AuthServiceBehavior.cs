/*
 * Attaches one shared HMACMessageInspector to every endpoint of a WCF service host, so each
 * incoming request passes through it before dispatch. The constructor parses the configured
 * authentication name into CoreAuthenticationOptions and hands it, together with the token timeout
 * in minutes, to the inspector. The inspector converts the timeout to milliseconds for its
 * timestamp check.
 */
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors.Authentication
{
    public class AuthServiceBehavior : IServiceBehavior
    {
        HMACMessageInspector messageInspector;

        CoreAuthenticationOptions m_AuthenticationType
        {
            get;
            set;
        }

        int m_TokenTimeout
        {
            get;
            set;
        }

        public AuthServiceBehavior(string authenticationType, int tokenTimeout)
        {
            // Enum.Parse is case-sensitive here and throws ArgumentException for an unknown name,
            // so a bad configuration value fails when the behavior is constructed.
            m_AuthenticationType = (CoreAuthenticationOptions)Enum.Parse(typeof(CoreAuthenticationOptions), authenticationType);
            m_TokenTimeout = tokenTimeout;

            messageInspector = new HMACMessageInspector(m_AuthenticationType, m_TokenTimeout);
        }

        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcher chDispatcher in serviceHostBase.ChannelDispatchers)
            {
                foreach (EndpointDispatcher epDispatcher in chDispatcher.Endpoints)
                {
                    // The same inspector instance goes to every endpoint, so its configuration is
                    // shared by all of them.
                    epDispatcher.DispatchRuntime.MessageInspectors.Add(messageInspector);
                }
            }
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }
    }
}
