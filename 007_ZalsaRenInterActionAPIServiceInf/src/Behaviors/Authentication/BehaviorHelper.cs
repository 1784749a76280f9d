using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Threading;
using System.Web;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Logging;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Provider;
using ZalsaRen.InterAction.API.ServiceInfrastructure.RestToolkit;
using ZalsaRen.InterAction.API.Transport.Responses;
using Interface.Foundation.Common.Session;
using static ZalsaRen.InterAction.API.Common.InterActionConstants.StringConstants;
using static ZalsaRen.InterAction.API.Common.InterActionConstants.ApplicationDefaultId;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors.Authentication
{
    /// <summary>
    /// Shared helpers for request signing, auth-mode checks, the per-request identity, header
    /// lookup and admin notification.
    /// </summary>
    public static class BehaviorHelper
    {
        #region Authentication Helper Methods
        /// <summary>
        /// This functions builds the string used for HMAC signature generation
        /// </summary>
        /// <param name="requestUri"></param>
        /// <param name="userName"></param>
        /// <param name="timeStamp"></param>
        /// <returns></returns>
        static internal string BuildStrForSignature(string requestUri, string userName, string timestamp)
        {
            // Client and server must build byte-identical text, so the field order and quoting
            // here are part of the signature. Values are not escaped. userName "a", timestamp "t"
            // and url "get version" give {"userName":"a","timestamp":"t","url":"get version"}.
            StringBuilder stringToProcessForSignatureGen = new StringBuilder();

            stringToProcessForSignatureGen.Append("{");
            stringToProcessForSignatureGen.Append("\"userName\":");
            stringToProcessForSignatureGen.Append("\"");
            stringToProcessForSignatureGen.Append(userName);
            stringToProcessForSignatureGen.Append("\",");
            stringToProcessForSignatureGen.Append("\"timestamp\":");
            stringToProcessForSignatureGen.Append("\"");
            stringToProcessForSignatureGen.Append(timestamp);
            stringToProcessForSignatureGen.Append("\",");
            stringToProcessForSignatureGen.Append("\"url\":");
            stringToProcessForSignatureGen.Append("\"");
            stringToProcessForSignatureGen.Append(requestUri);
            stringToProcessForSignatureGen.Append("\"");
            stringToProcessForSignatureGen.Append("}");

            return stringToProcessForSignatureGen.ToString();
        }

        /// <summary>
        /// This functions generates signature for HMAC using key. We can use this from Client side as well, so that same method is shared.
        /// </summary>
        /// <param name="requestUri"></param>
        /// <param name="userName"></param>
        /// <param name="timeStamp"></param>
        /// <returns></returns>
        public static string GenerateSignature(string requestUri, string userName, string timestamp)
        {
            //Signature generated earlier were made for lowercase url. WCF does the complete transform to lower case for entire url. 
            //We explictly encode some of the param in query string. Eg taskCompleted=A%2BB%5C
            //This conversion to lower case happens between Client and Server (due to explicit encoding in URL by client). That sole reason of request url conversion to lower back
            //Unless we somehow control the url transformation from client side (this WCF encoding of urls is a design defect) , we have to go with this.
            //Please note client has used the value that he has explictly encoded and server has lower encoded value. But still we have to go with this for now.
            requestUri = requestUri.ToLowerInvariant();

            InterActionHMAC hmacProvider = new InterActionHMAC(userName);
            // Any change to the built string, the key constant or the lower-casing above breaks
            // every existing client signature.
            string signature = hmacProvider.ComputeHash(BehaviorConstants.HmacKeyForServer, BuildStrForSignature(requestUri, userName, timestamp));
            return signature;
        }
        #endregion

        #region Authorization Helper Methods
        /// <summary>
        /// Verify that API Server is setup to accept HMAC Auth
        /// </summary>
        /// <param name="authOptions"></param>
        /// <returns></returns>
        internal static bool IsInterActionAuthTurnedOn(CoreAuthenticationOptions authMethod)
        {
            // Modes that accept the x-ln HMAC headers for InterAction login.
            return (authMethod == CoreAuthenticationOptions.INTERACTIONHMAC || authMethod == CoreAuthenticationOptions.INTERACTIONHMACORWINDOWS || authMethod == CoreAuthenticationOptions.INTERACTIONHMACORWINDOWSHMAC);
        }

        internal static bool IsIntegratedWindowsAuthTurnedOn(CoreAuthenticationOptions authMethod)
        {
            // INTERACTIONHMACORWINDOWSHMAC is not in this set. The mode sets overlap, so one
            // option can turn on several of these checks.
            return (authMethod == CoreAuthenticationOptions.INTERACTIONHMACORWINDOWS || authMethod == CoreAuthenticationOptions.WINDOWS);
        }

        internal static bool IsWindowsViaHmacTurnedOn(CoreAuthenticationOptions authMethod)
        {
            return (authMethod == CoreAuthenticationOptions.INTERACTIONHMACORWINDOWSHMAC || authMethod == CoreAuthenticationOptions.WINDOWSHMAC);
        }

        #endregion

        #region Session Identity
        private static LocalDataStoreSlot GetIdentitySlot()
        {
            return Thread.GetNamedDataSlot("SessionToken");
        }

        /// <summary>
        /// Remove the session identity from AppDomain
        /// </summary>
        public static void ClearCurrentIdentity()
        {
            // The identity is stored as a property of the current request message, so it lasts as
            // long as that message. OperationContext.Current must be non-null here.
            if (OperationContext.Current.RequestContext.RequestMessage.Properties.ContainsKey("SessionToken"))
            {
                OperationContext.Current.RequestContext.RequestMessage.Properties.Remove("SessionToken");
            }
        }


        public static void SetCurrentIdentity(InterActionIdentity userToUse)
        {
            // Replaces an existing entry instead of adding it, so a second call in the same
            // request does not fail on a duplicate key.
            if (OperationContext.Current.RequestContext.RequestMessage.Properties.ContainsKey("SessionToken"))
            {
                OperationContext.Current.RequestContext.RequestMessage.Properties["SessionToken"] = userToUse;
            }
            else
            {
                OperationContext.Current.RequestContext.RequestMessage.Properties.Add("SessionToken", userToUse);
            }
        }

        public static InterActionIdentity GetCurrentIdentity()
        {
            // Returns null outside a WCF operation, before any identity was set, or when the
            // property holds another type.
            if (OperationContext.Current != null && OperationContext.Current.RequestContext.RequestMessage.Properties.ContainsKey("SessionToken"))
            {
                InterActionIdentity identity = OperationContext.Current.RequestContext.RequestMessage.Properties["SessionToken"] as InterActionIdentity;
                return identity;
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Checks to see if the consumer is interested in performance data
        /// </summary>
        /// <returns></returns>
        public static bool RequestPerformanceData()
        {
            HttpRequestMessageProperty reqMsgProperty = FindHttpHeaders(OperationContext.Current.RequestContext.RequestMessage);
            string performanceDataRequested = FindHeaderValue(reqMsgProperty, "x-ln-PerformanceData");
            // Any non-empty header value turns this on, including "false".
            return !string.IsNullOrEmpty(performanceDataRequested);
        }

        public static string GetCallerAppName()
        {
            HttpRequestMessageProperty reqMsgProperty = FindHttpHeaders(OperationContext.Current.RequestContext.RequestMessage);
            string callerAppName = FindHeaderValue(reqMsgProperty, "x-ln-AppName");
            return callerAppName;
        }

        public static string FindHeaderValue(HttpRequestMessageProperty reqMsgProperty, string key)
        {
            string headerValue = null;

            // Header names are compared case-insensitively, and the first match wins. A missing
            // header gives null.
            key = key.ToLowerInvariant();

            for (int i = 0; i < reqMsgProperty.Headers.AllKeys.Length; i++)
            {
                if (reqMsgProperty.Headers.AllKeys[i].ToLowerInvariant() == key)
                {
                    headerValue = reqMsgProperty.Headers[reqMsgProperty.Headers.AllKeys[i]];
                    break;
                }
            }

            return headerValue;
        }

        public static HttpRequestMessageProperty FindHttpHeaders(System.ServiceModel.Channels.Message request)
        {
            // Gives null when the message carries no HTTP request property.
            return request.Properties[HttpRequestMessageProperty.Name] as HttpRequestMessageProperty;
        }
        private static bool ShouldNotify(int errorCode)
        {
            InfrastructureProviders.GetAppDefaultValue getAppDefault = InfrastructureProviders.GetAppDefault;

            bool shouldNotify = false;

            if (getAppDefault != null)
            {
                // Only the text "true", in any case, enables notification. Any other configured
                // value disables it.
                shouldNotify = true.ToString().Equals(getAppDefault(APINotificationEnabled, true), StringComparison.InvariantCultureIgnoreCase);
                // false if AppDefault not configured or APINotificationEnabled = False
                                
                if (shouldNotify)
                {
                    shouldNotify = !Logger.ShouldExcludeErrorForNotification(CoreRequest.CurrentInstance, errorCode);
                }
            }

            return shouldNotify; // true if ErrorCode is NOT excluded
        }

        public static void NotifyAdminAboutError(BaseResponse baseResponse)
        {
            if (ShouldNotify(baseResponse.ErrorCode))
            {
                // When no SMTP provider is registered, the notification is skipped without error.
                if (InfrastructureProviders.SmtpCapabilitiesProvider != null) 
                {
                    InfrastructureProviders.SmtpCapabilitiesProvider.NotifyAdminAboutErrorCode(baseResponse);
                }
            }
        }

        public static void NotifyAdminAboutError(BaseServiceServerFault excDetail)
        {
            if (ShouldNotify(excDetail.ErrorCode))
            {
                if (InfrastructureProviders.SmtpCapabilitiesProvider != null)
                {
                    InfrastructureProviders.SmtpCapabilitiesProvider.NotifyAdminAboutError(excDetail);
                }
            }
        }

        public static void NotifyAdminAboutEvent(string subject, string message)
        {
            if (InfrastructureProviders.SmtpCapabilitiesProvider != null)
            { 
                InfrastructureProviders.SmtpCapabilitiesProvider.NotifyAdminAboutEvent(subject, message);
            }
        }

        /// <summary>
        /// This method starts a session for a user that has been authenticated using Windows Authentication
        /// </summary>
        /// <param name="userNameWithDomainName"></param>
        /// <returns></returns>
        public static CoreSession OpenSessionForKnownUser(string userNameWithDomainName)
        {
            string domainName = AuthHelper.RetrieveUserDomain(userNameWithDomainName);

            if (CheckIfDomainAllowed(domainName))
            {
                // open a session for the already authenticated user
                CoreSession session = new CoreSession();
                // The session is opened with the bare user name. The domain is used only for the
                // allow check.
                session.OpenSessionForKnownUser(AuthHelper.RetrieveUserNameWithoutDomain(userNameWithDomainName));

                return session;
            }
            else
            {
                // throw an exception - this won't stop the service immediately 
                // but it will stop the CURRENT ThreadLocal instance of the CoreRequest/Session objects - 
                // so control will return to the service method which will throw an exception since a valid session
                // was not returned.
                CoreSession.HandleInvalidLogin("The Windows domain name ( " + domainName + ") is not allowed in the API Server configuration.");
            }

            // Reached only when HandleInvalidLogin returns instead of throwing, so this method
            // never returns null.
            throw new SimpleErrorCodeException(ErrorCode.AuthenticateInvalidLogin);
        }

        private static bool CheckIfDomainAllowed(string domainName)
        {
            // This comparison is case-sensitive and happens before trimming, unlike the
            // configured-list check below.
            if (!string.IsNullOrEmpty(domainName) && TempDomainName == domainName)
                return true; //always allow the temporary name

            if (!string.IsNullOrEmpty(domainName))
            {
                domainName = domainName.ToLowerInvariant();
                domainName = domainName.Trim();

                // The AppDefault holds names separated by commas or semicolons, compared
                // lower-cased and trimmed. "Corp; Sales" allows "corp" and "SALES ". An empty
                // domain is never allowed.
                string domainNames = InfrastructureProviders.GetAppDefault(AppServerSupportedDomainNames, true).ToLowerInvariant();

                string[] arrDomainNames = domainNames.Split(new char[] { ',', ';' });
                return arrDomainNames.Any(s => s.Trim() == domainName);
            }

            return false;
        }

        #region REST
        internal static HttpResponseMessageProperty FindHttpResponseHeader(Message msgToReturn)
        {
            HttpResponseMessageProperty resMsgProperty;
            // Reuses an existing response property so headers set earlier are kept. Otherwise it
            // adds a new one.
            if (!msgToReturn.Properties.ContainsKey(HttpResponseMessageProperty.Name))
            {
                resMsgProperty = new HttpResponseMessageProperty();
                msgToReturn.Properties.Add(HttpResponseMessageProperty.Name, resMsgProperty);
            }
            else
            {
                resMsgProperty = msgToReturn.Properties[HttpResponseMessageProperty.Name] as HttpResponseMessageProperty;
            }

            return resMsgProperty;
        }
        #endregion
    }
}
