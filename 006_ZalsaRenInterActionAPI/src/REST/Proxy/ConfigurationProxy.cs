/*
 * Fetches server configuration from the REST service at ConfigurationService.svc: the endpoint
 * binding metadata and the authentication settings. Both calls go through the base class's
 * InvokeRestService with a null connection, so AddBehaviors attaches no application-name or
 * proxy-for behavior to them.
 */
using System.Reflection;
using ZalsaRen.InterAction.API.Common.ServiceModel;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer;

namespace ZalsaRen.InterAction.API.REST.Proxy
{
    public class ConfigurationProxy : ProxyBase<IConfigurationService>
    {
        private const string ServicePath = "ConfigurationService.svc";

        public ConfigurationProxy()
        {
            // The version is read from the assembly that called this constructor, not from this
            // library. It is later handed to the VersionCheckClientBehavior added to every
            // operation.
            ClientApiAssemblyVersion = Assembly.GetCallingAssembly().GetName().Version;
            Initialize( new ProxySettings { RelativeServiceUriPath = ServicePath } );
        }

        public ConfigurationProxy( string uri )
        {
            ClientApiAssemblyVersion = Assembly.GetCallingAssembly().GetName().Version;
            Initialize( new ProxySettings { ApiRestBaseUri = uri , RelativeServiceUriPath = ServicePath } );
        }

        public string GetBindingConfiguration()
        {
            // Ensure the client proxy has the initial binding set.
            EndpointBindingMetadata.Clear();
            GetBindingConfigurationResponse getBindingConfigurationResponse = InvokeRestService(
                null,
                () =>
                {
                    return m_RESTService.GetBindingConfiguration();
                } );

            // An HTTP error reply other than 400 whose JSON body parses as
            // GetBindingConfigurationResponse also arrives here as a normal response.
            return getBindingConfigurationResponse.EndpointBindingMetadata;
        }

        public GetAuthenticationConfigurationResponse GetAuthenticationConfiguration()
        {
            GetAuthenticationConfigurationResponse response = InvokeRestService ( 
                null,
                () =>
                {
                    return m_RESTService.GetAuthenticationConfiguration ();
                } );

            return response;
        }
    }
}
