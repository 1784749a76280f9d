using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using System.Web;
using ZalsaRen.InterAction.API.ServiceInfrastructure;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.Authentication
{
    /// <summary>
    /// Defines the Connection Service endpoint contract for Authentication and Proxy access.
    /// </summary>
    [ServiceContract(Name = "IConnectionService", Namespace = "http://www.crmservice.example/v1.0/API/WebServer")]
    public interface IConnectionService
    {
        /// <summary>
        /// Initlizes an InterAction session, Authenticates the Account and initializes the related User
        /// to work with InterAction
        /// </summary>
        /// <returns>Returns the Token for the user session</returns>
        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "IAServer/IAAuthenticate", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        AuthenticateSessionResponse AuthenticateInterActionSession(string accountName);

        /// <summary>
        /// Initializes an InterAction session, Authenticates the Account and initializes the related User
        /// to work with InterAction
        /// </summary>
        /// <returns>Returns the Token for the user session</returns>
        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "IAServer/WindowsAuthenticate", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        AuthenticateSessionResponse AuthenticateWindowsSession();

        /// <summary>
        /// Closes and InterAction session.
        /// </summary>
        /// <returns><see cref="CloseSessionResponse"/></returns>
        [OperationContract]
        [WebGet]
        CloseSessionResponse CloseSession(string sessionToken);

        /// <summary>
        /// Gets the proxy for record.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "/IAServer/User/ProxyFor/{proxyUserId}", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        GetProxyForResponse GetProxyFor(string proxyUserId);

        /// <summary>
        /// Finds the proxy for record.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [IaWebInvoke(UriTemplate = "IAServer/User/Proxy/search?query={proxyForSearchCriteria}")]
        [WebInvoke(Method = "POST", UriTemplate = "IAServer/User/Proxy/search", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        FindProxyUsersResponse FindProxyUsers(ProxyForSearchCriteriaData proxyForSearchCriteria);
    }
}
