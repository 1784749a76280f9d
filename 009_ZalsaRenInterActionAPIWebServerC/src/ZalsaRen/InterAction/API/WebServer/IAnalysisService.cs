/*
 * Declares the WCF contract for client analysis statistics as JSON REST operations: a search that
 * takes a criteria object, a DELETE that purges statistics older than a cutoff given in the query
 * string, and a POST with no body that initializes them.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using ZalsaRen.InterAction.API.ServiceInfrastructure;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer
{
    /// <summary>
    /// Name and Namespace set the contract's identity in published metadata, so changing either
    /// changes what generated clients expect.
    /// </summary>
    [ServiceContract(Name = "IAnalysisService", Namespace = "http://www.crm-vendor.example/v1.1/API/WebServer")]
    public interface IAnalysisService
    {
        #region Client Analysis Statistics
        /// <summary>
        /// With no Method set, WebInvoke answers POST, and WrappedRequest means the JSON body is an
        /// object whose searchCriteria member holds the criteria. IaWebInvoke adds AllowPostAndGet
        /// and a second template that takes the criteria from the query parameter.
        /// </summary>
        [OperationContract]
        [WebInvoke(ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "/Statistics",
            BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        [IaWebInvoke(AllowPostAndGet = true,
            UriTemplate = "/Statistics/search?query={searchCriteria}")]
        FindClientAnalysisStatisticsResponse FindClientAnalysisStatistics(ClientStatisticsSearchCriteriaData searchCriteria);

        /// <summary>
        /// The cutoff comes in as a raw string from the query.
        /// </summary>
        [OperationContract]
        [WebInvoke(
            Method = "DELETE",
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "/Statistics?deleteBefore={deleteBeforeDateTime}",
            ResponseFormat = WebMessageFormat.Json)]
        PurgeClientAnalysisStatisticsResponse PurgeClientAnalysisStatistics(string deleteBeforeDateTime);
        
        /// <summary>
        /// Initializes the client analysis statistics.
        /// NOTE: RESERVED FOR INTERACTION SUPPORT USE.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "/Statistics/initialize",
            ResponseFormat = WebMessageFormat.Json)]
        InitializeClientAnalysisStatisticsResponse InitializeClientAnalysisStatistics();

        #endregion Client Analysis Statistics
    }
}
