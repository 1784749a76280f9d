using ZalsaRen.InterAction.API.ServiceInfrastructure;
using ZalsaRen.InterAction.API.Transport.MockObjects;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace ZalsaRen.InterAction.API.WebServer
{
    /// <summary>
    /// Defines web service methods for IA that do not require authentication.
    /// </summary>
    [ServiceContract(Name = "IUnauthenticatedService", Namespace = "http://www.crmservice.example/v1.0/API/WebServer")]
    public interface IUnauthenticatedService
    {
        #region Connection

        /// <summary>
        /// Finds the log configuration.
        /// </summary>
        /// <param name="logConfigurationSearchCriteria">The log configuration search criteria.</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "IAServer/Unauthenticated/Log/Configuration/search", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [IaWebInvokeAttribute(UriTemplate = "IAServer/Unauthenticated/Log/Configuration/search?query={logConfigurationSearchCriteria}")]
        FindLogConfigurationResponse FindLogConfiguration(LogConfigurationSearchCriteriaData logConfigurationSearchCriteria);

        /// <summary>
        /// Gets the Log configuration.
        /// </summary>
        /// <param name="logConfigurationId">The log configuration unique identifier.</param>
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "IAServer/Unauthenticated/Log/Configuration/{logConfigurationId}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        FindLogConfigurationResponse GetLogConfiguration(string logConfigurationId);

        /// <summary>
        /// Simple ping for a service health check.
        /// </summary>
        /// <returns></returns> 
        [OperationContract]
        [WebGet(UriTemplate = "IAServer/Unauthenticated/HealthCheck", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        HealthCheckResponse HealthCheck();

        #endregion

        #region Mock

        /// <summary>
        /// Mocks an object with value types as properties
        /// </summary>
        /// <returns></returns> 
        [OperationContract]
        [WebInvoke(UriTemplate = "IAServer/Unauthenticated/MockOutputSubclass", Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        MockAndrewResponse MockObjectWithValueTypes(MockSally input);

        #endregion
    }
}
