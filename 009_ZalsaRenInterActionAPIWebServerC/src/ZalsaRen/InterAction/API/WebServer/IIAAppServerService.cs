/*
 * A WCF contract with one PUT endpoint at /AppServer/ExecuteMethod. Because the request is
 * wrapped, the body must be an object whose member named "request" holds the call details.
 */
#region Using Directives

using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using System.ServiceModel;
using System.ServiceModel.Web;

#endregion

namespace ZalsaRen.InterAction.API.WebServer
{
    /// <summary>
    /// The attribute sets no message format, so the endpoint's default format decides how the body
    /// is read and written.
    /// </summary>
    [ServiceContract(Name = "IIAAppServerService", Namespace = "http://www.crmvendor.example/v1.0/API/WebServer")]
    public interface IIAAppServerService
    {
        #region Public Methods and Operators

        /// <summary>
        /// Executes the method on IAAppServer server.
        /// </summary>
        [WebInvoke(Method = "PUT", BodyStyle = WebMessageBodyStyle.WrappedRequest, UriTemplate = "/AppServer/ExecuteMethod")]
        [OperationContract]
        ExecuteIAAppServerMethodResponse ExecuteIAAppServerMethod(ExecuteIAAppServerMethodRequest request);

        #endregion
    }
}
