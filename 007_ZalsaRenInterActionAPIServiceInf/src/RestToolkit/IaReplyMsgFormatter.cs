/*
 * Wraps another dispatch formatter to time request deserialization and reply serialization. For
 * BaseResponse results, it also copies status and error details into HTTP response headers. The
 * constructor uses reflection to register a JSON content type on the inner formatter when that
 * formatter exposes a DefaultContentTypes dictionary. DeserializeRequest stores its duration in a
 * field that SerializeReply later reads, so the reported deserialization time is that of the last
 * request this instance deserialized, or zero if there was none. Replies carrying an error also
 * trigger an admin notification, and any failure of that notification is only logged.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors.Authentication;
using System.Reflection;
using ZalsaRen.InterAction.API.Core.Logging;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure.RestToolkit
{
    /// <summary>
    /// This class is responsible for taking a object and serializing it into the JSON text.
    /// </summary>
    public class IaReplyMsgFormatter : IDispatchMessageFormatter
    {       
        private IDispatchMessageFormatter m_Formatter;
        private TimeSpan deserializationTime = new TimeSpan(0, 0, 0);

        public IaReplyMsgFormatter(IDispatchMessageFormatter formatter)
        {
            m_Formatter = formatter;

            // Looked up by name through reflection; if the inner formatter has no such property,
            // or the property isn't a Dictionary of WebMessageFormat to string, nothing changes.
            PropertyInfo defaultContentTypesProperty = m_Formatter.GetType().GetProperty("DefaultContentTypes");
            if (defaultContentTypesProperty != null)
            {
                var defaultContentTypes = defaultContentTypesProperty.GetValue(m_Formatter, null) as Dictionary<WebMessageFormat, string>;
                // The key check keeps Add from throwing when Json is already registered.
                if (defaultContentTypes != null && !defaultContentTypes.ContainsKey(WebMessageFormat.Json))
                {
                    defaultContentTypes.Add(WebMessageFormat.Json, "application/json");
                }
            }
        

        }


        public void DeserializeRequest(Message message, object[] parameters)
        {
            DateTime start = DateTime.Now;
            m_Formatter.DeserializeRequest(message, parameters);
            DateTime end = DateTime.Now;
            deserializationTime = (end - start);
        }


        public Message SerializeReply(MessageVersion messageVersion, object[] parameters, object result)
        {
            DateTime start = DateTime.Now;
            Message message = m_Formatter.SerializeReply(messageVersion, parameters, result);
            DateTime end = DateTime.Now;
            TimeSpan SerializationTime = (end - start);
            var resultText = result as BaseResponse;
           
            // Only BaseResponse results get headers and logging; any other result is returned
            // exactly as the inner formatter serialized it.
            if (resultText != null)
            {
                WebOperationContext.Current.OutgoingResponse.Headers.Add(HttpResponseHeader.CacheControl, "no-cache");

                var httpResponseHeader = BehaviorHelper.FindHttpResponseHeader(message);
                // Converts through the value's string form, which Enum.Parse accepts as either a
                // name or a number, so both "NotFound" and "404" give HttpStatusCode.NotFound.
                httpResponseHeader.StatusCode = (HttpStatusCode)Enum.Parse(typeof(HttpStatusCode), resultText.HttpStatusCode.ToString());
                // Line breaks are replaced by spaces so each header value stays on one line:
                // "a\r\nb" first becomes "a\r b", then "a  b".
                var Errortext = resultText.ErrorText.ReplaceAll("\n", " ");
                Errortext = Errortext.ReplaceAll("\r", " ");
                httpResponseHeader.Headers.Add("x-ln-error-code", resultText.ErrorCode.ToString());
                httpResponseHeader.Headers.Add("x-ln-error-message", Errortext);
                httpResponseHeader.Headers.Add("x-ln-error-message-detail", resultText.ErrorAdditionalText == null ? null : resultText.ErrorAdditionalText.ReplaceAll("\n", " ").ReplaceAll("\r", " "));
                httpResponseHeader.Headers.Add("x-ln-error-fix-suggestion", resultText.ErrorFixSuggestion == null ? null : resultText.ErrorFixSuggestion.ReplaceAll("\n", " ").ReplaceAll("\r", " "));
                httpResponseHeader.Headers.Add("x-ln-error-fix-support-contact", resultText.ErrorFixSupportContact);
                httpResponseHeader.Headers.Add("X-LN-IA-API-SERIALIZATION-TIME", SerializationTime.TotalMilliseconds.ToString());
                httpResponseHeader.Headers.Add("X-LN-IA-API-DESERIALIZATION-TIME", deserializationTime.TotalMilliseconds.ToString());
                



                // Placeholder {2} is filled with the fixed text <unknown>, and {3} is the
                // ResponseTime reported by the response object itself.
                var txt = String.Format("Response type:{4}, Serialization time:{0}, Deserialization time:{1}, Total time of execution:{2}, Reported time:{3}, Request Uri:{5}",
                    SerializationTime.TotalMilliseconds,
                    deserializationTime.TotalMilliseconds, "<unknown>", (resultText.ResponseTime), resultText.GetType().Name, OperationContext.Current.IncomingMessageHeaders.To.PathAndQuery);

                Logger.LogMessage(new LogEntryModel { Category = InterActionConstants.LogCategory.Performance, Action = LogAction.Log, ApplicationId = InterActionConstants.ApplicationId.RESTAPI, ClassName = GetType().Name, MethodName = "PerformanceTracker", Level = LogLevel.InformationMinor, LogMessage = txt });

                // A second entry records the absolute request URI under the SQL category, grouped
                // by the response's RequestID.
                Logger.LogMessage(new LogEntryModel()
                {
                    ApplicationId = InterActionConstants.ApplicationId.RESTAPI,
                    MethodName = "SerializeReply",
                    ClassName = this.GetType().Name,
                    Category = InterActionConstants.LogCategory.SQL,
                    Level = LogLevel.InformationNormal,
                    LogMessage = OperationContext.Current.IncomingMessageHeaders.To.AbsoluteUri,
                    GroupId = resultText.RequestID
                });
            }

            // A nonzero ErrorCode triggers an admin notification; any exception it throws is
            // logged and swallowed, so the serialized reply is still returned.
            if (resultText != null && resultText.ErrorCode != 0)
            {
                try
                {
                    BehaviorHelper.NotifyAdminAboutError(resultText);
                }
                catch (Exception ex)
                {
                    Logger.LogException("NotifyAdminAboutError", Guid.Empty.ToString(), ex);
                }
            }
            
            

            return message;
        }
    }
}
