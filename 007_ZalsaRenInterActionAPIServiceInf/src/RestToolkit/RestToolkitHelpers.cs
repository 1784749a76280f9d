using System.ServiceModel.Description;
using System.ServiceModel.Web;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure.RestToolkit
{
    internal static class RestToolkitHelpers
    {
        /// <summary>
        /// The operation's WebInvoke attribute; a WebGet operation is described as a WebInvoke with method GET.
        /// Null when the operation has neither.
        /// </summary>
        public static WebInvokeAttribute GetWebInvokeAttr(OperationDescription operation)
        {
            WebInvokeAttribute webInvoke = operation.Behaviors.Find<WebInvokeAttribute>();
            WebGetAttribute webGet = operation.Behaviors.Find<WebGetAttribute>();
            if (webInvoke == null && webGet != null)
            {
                webInvoke = new WebInvokeAttribute { Method = "GET", UriTemplate = webGet.UriTemplate, BodyStyle = webGet.BodyStyle };
                if (webGet.IsRequestFormatSetExplicitly)
                {
                    webInvoke.RequestFormat = webGet.RequestFormat;
                }
                if (webGet.IsResponseFormatSetExplicitly)
                {
                    webInvoke.ResponseFormat = webGet.ResponseFormat;
                }
            }
            return webInvoke;
        }
    }
}
