/*
 * Holds the header names, HTTP verbs, response error header names and notification text templates
 * used across the service infrastructure, plus process-wide keys and client settings. The two
 * notification bodies are built on first read and cached in static fields. The server HMAC key is
 * fetched once through the InfrastructureProviders.GetAppDefault delegate, so that delegate must
 * be assigned before HmacKeyForServer is first read.
 */
using System;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Provider;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Common;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors
{
    #region BehaviorConstants

    public static class BehaviorConstants
    {
        public const string ClientVersionHeaderKey = "X-LN-ClientVersionNumber";
        public const string IncludePerformanceDataKey = "x-ln-PerformanceData";
        public const string IncludeCallerAppName = "x-ln-AppName";
        public static readonly string AuthHeaderNS = String.Empty;
        public const string AuthHeaderKey = "AuthorizationHeader";
        public const string TransportObjectsNSUri = "http://www.interaction.com/v1.0/API/Transport";
        public const string SessionTokenStorageKey = "SessionToken";
        /// <summary>
        /// A custom DateTime format with seven fractional-second digits and the UTC offset. The
        /// colons are escaped so they are written literally rather than as the culture's time
        /// separator.
        /// </summary>
        public const string UniversalDateTimeFormat = "yyyy-MM-ddTHH\\:mm\\:ss.fffffffzzz";

        #region AuthorizationHeaderKeys
        /// <summary>
        /// Header names for HMAC authentication, bearer tokens and proxying; HmacAuthPolicy reads
        /// ProxyForUserIdHeaderKey to let a session act for another user.
        /// </summary>
        public static class AuthorizationHeaderKeys
        {
            public const string HmacCallerHeaderKey = "x-ln-caller";
            public const string HmacHeaderAuthTypeKey = "x-ln-authtype";
            public const string HmacHeaderPasswordKey = "x-ln-password";
            public const string HmacHeaderUserNameKey = "x-ln-username";
            public const string HmacDigitalSignatureHeaderKey = "x-ln-authentication";
            public const string HmacTimestampKey = "x-ln-timestamp";
            public const string ProxyForUserIdHeaderKey = "x-ln-proxyfor-userid";
            public const string ReservedIdHeaderKey = "X-LN-InterAction-Reserved-ID";
            public const string AuthorizationHeaderKey = "Authorization";
        }
        #endregion

        #region HTTP Verbs
        internal static class HttpVerbs
        {
            public const string Get = "GET";
            public const string Put = "PUT";
            public const string Post = "POST";
            public const string Delete = "DELETE";
        }
        #endregion

        #region HTTP Headers
        /// <summary>
        /// Response header names carrying an error's code, message, detail and fix suggestions.
        /// </summary>
        internal static class ResponseHeaderKeys
        {
            public const string ResponseErrorCode = "x-ln-error-code";
            public const string ResponseErrorMessage = "x-ln-error-message";
            public const string ResponseErrorMessageDetail = "x-ln-error-message-detail";
            public const string ResponseErrorFixSuggestion = "x-ln-error-fix-suggestion";
            public const string ResponseErrorFixSupportContact = "x-ln-error-fix-support-contact";
        }
        #endregion

        /// <summary>
        /// A composite format string whose {0} and {1} are filled by the caller's String.Format
        /// arguments; the account variant below adds a third slot.
        /// </summary>
        public static string ErrorNotificationSubject
        {
            get
            {
                return "InterAction API Exception - [{0}] {1}";
            }
        }

        public static string ErrorNotificationSubjectWithUserAccount
        {
            get
            {
                return "InterAction API Exception - [{0}] [{1}] {2}";
            }
        }

        private static string m_ErrorNotificationBody = null;
        /// <summary>
        /// Built once and then served from the cache. Its placeholders run from {1} to {15} with
        /// {0} unused, so String.Format needs at least sixteen arguments even though the first is
        /// never shown. Concurrent first reads may each build the text, but they yield the same
        /// string.
        /// </summary>
        public static string ErrorNotificationBody
        {
            get
            {
                if (String.IsNullOrEmpty(m_ErrorNotificationBody))
                {
                    var builder = new System.Text.StringBuilder();
                    builder.AppendLine("Error:");
                    builder.AppendLine("{1}");
                    builder.AppendLine();
                    builder.AppendLine("User: {10} (Windows Account - {9}. Logged in from IP Address - {8})");
                    builder.AppendLine();
                    builder.AppendLine("Date/Time: {6}");
                    builder.AppendLine();
                    builder.AppendLine("API Server: {5}/{15}");
                    builder.AppendLine("Version: {7}");
                    builder.AppendLine();
                    builder.AppendLine("DB Host: {4} ");
                    builder.AppendLine("DB: {11} ");
                    builder.AppendLine("DB Port: {12} ");
                    builder.AppendLine("DB Driver: {13} ");
                    builder.AppendLine("DB Schema Owner: {14} ");
                    builder.AppendLine();
                    builder.AppendLine("Stack Trace: {2}");
                    builder.AppendLine("{3}");

                    m_ErrorNotificationBody = builder.ToString();
                    builder = null;
                }
                return m_ErrorNotificationBody;
            }
        }

        private static string m_EventNotificationBody = null;
        /// <summary>
        /// Uses the same lazy caching as the error body. Its placeholders {0} to {9} require ten
        /// format arguments, with {0} opening the body on its own line.
        /// </summary>
        public static string EventNotificationBody
        {
            get
            {
                if (String.IsNullOrEmpty(m_EventNotificationBody))
                {
                    var builder = new System.Text.StringBuilder();
                    builder.AppendLine("{0}");
                    builder.AppendLine();
                    builder.AppendLine();
                    builder.AppendLine("Date/Time: {1}");
                    builder.AppendLine();
                    builder.AppendLine("API Server: {2}/{3}");
                    builder.AppendLine("Version: {4}");
                    builder.AppendLine();
                    builder.AppendLine("DB Host: {5} ");
                    builder.AppendLine("DB: {6} ");
                    builder.AppendLine("DB Port: {7} ");
                    builder.AppendLine("DB Driver: {8} ");
                    builder.AppendLine("DB Schema Owner: {9} ");
                    builder.AppendLine();

                    m_EventNotificationBody = builder.ToString();
                    builder = null;
                }
                return m_EventNotificationBody;
            }
        } 
        #endregion

        private static string m_HmacKeyForServer;
        /// <summary>
        /// The value is cached only once a non-null one arrives. The true flag asks the provider to
        /// throw when the default has no value, and a null GetAppDefault delegate makes Invoke
        /// throw NullReferenceException.
        /// </summary>
        public static string HmacKeyForServer
        {
            get
            {
                if (m_HmacKeyForServer == null)
                {
                    m_HmacKeyForServer = InfrastructureProviders.GetAppDefault.Invoke(InterActionConstants.ApplicationDefaultId.APIHMACKey.SingleId, true);
                }
                return m_HmacKeyForServer;
            }
        }
        public static string APIAuthenticationMethodForClient { get; set; }
        
        public static string HmacKeyForClient { get; set; }

        /// <summary>
        /// Derived from a new random Guid, so no one outside this process can know it.
        /// </summary>
        public readonly static string EncryptionKey = Guid.NewGuid().ToString();
        
        public static string APIPublicKeyForClient { get; set; }
    }

}
