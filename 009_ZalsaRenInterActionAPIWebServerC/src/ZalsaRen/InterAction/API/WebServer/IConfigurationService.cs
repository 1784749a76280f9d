/*
 * A WCF service contract that exposes two parameterless HTTP GET endpoints under /IAServer, which
 * return the server's binding and authentication configuration as JSON. Clients reach them through
 * a WebHttp endpoint that matches the UriTemplate paths.
 */
#region Using Directives

using System.ServiceModel;
using System.ServiceModel.Web;
using ZalsaRen.InterAction.API.Transport.Responses;

#endregion

namespace ZalsaRen.InterAction.API.WebServer
{
    /// <summary>
    /// Name and Namespace fix the contract identity published in service metadata, so changing
    /// either alters the contract that existing clients were built against.
    /// </summary>
    [ServiceContract(Name = "IConfigurationService", Namespace = "http://www.crmvendor.example/v1.0/API/WebServer")]
    public interface IConfigurationService
    {
        /// <summary>
        ///     Get the  binding configuration.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/IAServer/BindingConfiguration", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetBindingConfigurationResponse GetBindingConfiguration();

        /// <summary>
        ///     Get the  authentication configuration.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/IAServer/AuthenticationConfiguration", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetAuthenticationConfigurationResponse GetAuthenticationConfiguration();
    }
}
