using System;
using System.Configuration;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Web;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Common.ServiceModel;
using ZalsaRen.InterAction.API.REST.Proxy;
using ZalsaRen.InterAction.API.ServiceInfrastructure.AuthProviders.Configuration;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors.Authentication;
using ZalsaRen.InterAction.API.ServiceInfrastructure.RestToolkit;
using ZalsaRen.InterAction.API.WebServer;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure.AuthProviders
{
    /// <summary>
    /// This implementation interactor is for the client side authentication.
    /// </summary>
    public sealed class ClientAuthenticationInterceptor : AuthenticationMessageInterceptorBase
    {
        /// <summary>
        /// Sent as the x-ln-caller header, so the server sees the client assembly version with
        /// every request.
        /// </summary>
        private static readonly string APIClientIdentifier =
            "API Client/" + typeof(ClientAuthenticationInterceptor).Assembly.GetName().Version;

        /// <summary>
        /// Guards the one-time fetch of binding metadata from the server, so concurrent first calls
        /// make only one request.
        /// </summary>
        private readonly object m_createBindingLock = new object();

        private string m_UserName;
        private string m_Password;
        private string m_AuthType;
        internal string m_BaseApiUri;

        /// <summary>
        /// Read once at construction; when true the caller's identity is kept for API calls and
        /// RevertToSelf is never called.
        /// </summary>
        private readonly bool ImpersonateCallerToTalkToApi;

        /// <summary>
        /// Including performance data while invoking api
        /// </summary>
        public static bool IncludedPerformanceData { get; set; }

        static ClientAuthenticationInterceptor()
        {
            // The static constructor hooks the server setting once per process, so
            // IncludedPerformanceData follows the server for every interceptor instance.
            ConfigUtilities.OnPerformanceMeasureFromServer += ConfigUtilities_OnPerformanceMeasureFromServer;
        }

        private static void ConfigUtilities_OnPerformanceMeasureFromServer(bool value)
        {
            IncludedPerformanceData = value;
        }

        /// <summary>
        /// Check if need to add Api Authentication required parameters through http headers.
        /// </summary>
        public bool ShouldHttpHeadersBeAdded
        {
            get
            {
                // The method is set by GetBindingConfiguration from app settings or the server, so
                // before that it may be null, and null means headers are added.
                var authenticationMethod = BehaviorConstants.APIAuthenticationMethodForClient;

                // Headers are added when the method is null or empty or names one of the server's
                // modes (the HMAC modes check them, WINDOWS ignores them). Any other value
                // suppresses every x-ln header.
                return string.IsNullOrEmpty(authenticationMethod) || ParseAuthenticationMethod(authenticationMethod) != null;
            }
        }

        /// <summary>
        /// Check if to call revert to self.
        /// </summary>
        public bool ShouldRevertToSelfBeCalled
        {
            get
            {
                var authenticationMethod = ParseAuthenticationMethod(BehaviorConstants.APIAuthenticationMethodForClient);

                // Only the modes in which the server accepts integrated Windows authentication
                // switch identity; the name is parsed ignoring case, so "windows" also matches.
                return authenticationMethod == CoreAuthenticationOptions.WINDOWS ||
                       authenticationMethod == CoreAuthenticationOptions.INTERACTIONHMACORWINDOWS;
            }
        }

        /// <summary>
        /// The server's authentication mode named by the text, in any case; null if it names none.
        /// </summary>
        private static CoreAuthenticationOptions? ParseAuthenticationMethod(string authenticationMethod)
        {
            CoreAuthenticationOptions option;
            return Enum.TryParse(authenticationMethod, true, out option) ? option : (CoreAuthenticationOptions?)null;
        }

        /// <summary>
        /// Creates ClientAuthentication interceptor.
        /// </summary>
        /// <param name="baseApiRestServerUri">Base path for API server as /ZalsaRen/InterAction/API/1.0</param>
        /// <param name="configElement">Configuration element from config that corresponds to client</param>
        public ClientAuthenticationInterceptor(string baseApiRestServerUri, ClientAuthProviderConfig configElement)
            : base(baseApiRestServerUri, configElement)
        {
            // Missing or unreadable APIIdentityImpersonate defaults to false, meaning integrated
            // calls run as the process identity.
            ImpersonateCallerToTalkToApi = ConfigurationTools.GetBoolValueWithDefault("APIIdentityImpersonate", false);
            m_BaseApiUri = baseApiRestServerUri;
        }

        /// <summary>
        /// Method to authenticate the request. It stores user credentials to be used to create
        /// api headers
        /// </summary>
        /// <param name="userName">Active user name used to query API.</param>
        /// <param name="password">Api authentication password</param>
        /// <param name="authType">Type of authentication of the fields</param>
        public override void AuthenticateRequest(string userName, string password, string authType)
        {
            // Values are stored as given; null user name or password is not rejected here and is
            // only used when headers are built in BeforeSendRequest.
            m_UserName = userName;
            m_Password = password;
            m_AuthType = authType;
        }

        /// <summary>
        /// Restores the calling identity after the response is received.
        /// </summary>
        /// <param name="reply">The incoming response message</param>
        /// <param name="correlationState">User state passed from BeforeSendRequest</param>
        public override void AfterReceiveReply(ref Message reply, object correlationState)
        {
            // Mirrors the condition in BeforeSendRequest so the identity is restored only when it
            // was reverted. The null check covers replies that arrive before any revert took
            // place.
            var revertedUser = correlationState as WindowsIdentity;
            if (ShouldRevertToSelfBeCalled && !ImpersonateCallerToTalkToApi && revertedUser != null)
            {
                revertedUser.Impersonate();
            }
        }

        /// <summary>
        /// Adds http level headers to outgoing requests.
        /// </summary>
        /// <param name="request">The outbound Web request.</param>
        /// <param name="channel">The WCF client channel.</param>
        /// <returns>Nothing.</returns>
        public override object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            WindowsIdentity revertedUser = null;
            // Talk to the API as the process identity instead of the impersonated caller.
            if (ShouldRevertToSelfBeCalled && !ImpersonateCallerToTalkToApi)
            {
                (new SecurityPermission(PermissionState.Unrestricted)).Assert();

                // Captured before RevertToSelf, because after the revert GetCurrent would return
                // the process identity.
                revertedUser = WindowsIdentity.GetCurrent();

                RevertToSelf();
            }

            //Remove the unused Action entry which is created by default by WCF.
            request.Headers.Action = string.Empty;

            if (ShouldHttpHeadersBeAdded)
            {
                // Local time with offset and seven fractional digits, e.g.
                // 2000-01-02T03:04:05.0000000+01:00. The same string is both signed and sent, so
                // they must stay in step.
                var timestamp = DateTime.Now.ToString("yyyy-MM-ddTHH\\:mm\\:ss.fffffffzzz");
                // The signature is computed before the headers are added, so it covers only the
                // verb, request path, user name and timestamp.
                var signature = GenerateSignature(FindHttpProperty(request, false).Method, request, m_UserName, timestamp);

                AddHttpMessageHeader(request, "x-ln-username", m_UserName);
                // The password is encrypted here; the plain value stays only in m_Password.
                AddHttpMessageHeader(request, "x-ln-password", AuthHelper.EncryptForTransport(m_Password));
                AddHttpMessageHeader(request, "x-ln-authtype", m_AuthType);
                AddHttpMessageHeader(request, "x-ln-timestamp", timestamp);
                AddHttpMessageHeader(request, "x-ln-caller", APIClientIdentifier);
                AddHttpMessageHeader(request, "x-ln-authentication", signature);

                if(IncludedPerformanceData)
                {
                    // Sent only when the server has turned performance data on through the static
                    // event.
                    AddHttpMessageHeader(request, "x-ln-PerformanceData", "1");
                }
            }

            return revertedUser;
        }

        /// <summary>
        /// The signed line is "VERB path". The path is URL-decoded, lowercased and stripped of the
        /// base API URI, e.g. "GET /contacts/5" for .../API/1.0/Contacts/5. Replace removes every
        /// occurrence, and an empty m_BaseApiUri makes Replace throw.
        /// </summary>
        private string GenerateSignature(string httpVerb, Message request, string userName, string timestamp)
        {
            var sb = new StringBuilder();
            sb.Append(httpVerb);
            sb.Append(" ");
            sb.Append(HttpUtility.UrlDecode(request.Headers.To.AbsoluteUri).ToLowerInvariant().Replace(m_BaseApiUri.ToLowerInvariant(), String.Empty));

            return ClientBehaviorHelper.GenerateSignature(sb.ToString(), userName, timestamp);
        }

        /// <summary>
        /// Implements the action before send request.
        /// </summary>
        /// <param name="request">Request message, may be modified as needed.</param>
        /// <param name="channel">WCF client channel.</param>
        protected override void OnBeforeSendRequest(ref Message request, IClientChannel channel)
        {
        }

        /// <summary>
        /// Creates an instance of basic Http Binding that is used for a particular proxy used.
        /// </summary>
        /// <typeparam name="TRESTServiceContract">Type of REST Service contract that client is interested in</typeparam>
        /// <param name="restServiceBasePath">Base service path for the REST API to be used</param>
        /// <returns>Instance of WebHttpBinding specific to the API type.</returns>
        public override Binding GetBindingConfiguration<TRESTServiceContract>(string restServiceBasePath)
        {
            // Determine if we are using https
            bool isUsingHttps = restServiceBasePath.StartsWith(Uri.UriSchemeHttps, StringComparison.InvariantCultureIgnoreCase);

            // Client can be talking either to the 
            // 1. Configuration service to get endpoint information
            // 2. Some other service that talks to real products
            // For case #1 we dont need property from server. Just return the default we know up front.
            // To determine, check whether the contract is based on the IConfigurationService base interface
            var useWebHTTPForConfiguration =
                (typeof(IConfigurationService).IsAssignableFrom(typeof(TRESTServiceContract)));

            // Should only return default Web Http Binding for Configuration service 
            if (useWebHTTPForConfiguration)
            {
                // The configuration service gets a default binding without server metadata, which
                // avoids a recursive fetch while the metadata itself is being obtained.
                return
                    EndpointUtilities.CreateWebHttpClientBinding(
                        EndpointUtilities.TargetEndpointTypeValue.Configuration, isUsingHttps);
            }

            // Retrieve from server if we dont have it already
            if (string.IsNullOrEmpty(EndpointBindingMetadata.RawXml))
            {
                // Double-checked: the outer test skips the lock once metadata is cached, and the
                // inner test stops a second fetch by threads that waited.
                lock (m_createBindingLock)
                {
                    if (string.IsNullOrEmpty(EndpointBindingMetadata.RawXml))
                    {
                        var configProxy = new ConfigurationProxy(restServiceBasePath);
                        var result = configProxy.GetBindingConfiguration();

                        // RawXml is set after parsing, so if CreateInstanceFromXml throws, the
                        // raw text is not cached and is fetched again.
                        EndpointBindingMetadata.CreateInstanceFromXml(result);
                        EndpointBindingMetadata.RawXml = result;
                    }
                }
            }

            // Create a smart client version of the Web Service Authentication configured.
            try
            {
                // Auth settings are resolved once per process; after the method is set, later
                // calls skip straight to validation.
                if (BehaviorConstants.APIAuthenticationMethodForClient == null)
                {
                    // If any one of the client side config is not filled, then server side should
                    // be retrieved from server
                    var retrieveFromServer = false;

                    // App settings are checked in order; the first empty value triggers a full
                    // server fetch that replaces all three values, including any already read
                    // locally.
                    var authConfig = ConfigurationManager.AppSettings["APIAuthenticationMethod"];
                    if (string.IsNullOrEmpty(authConfig))
                    {
                        retrieveFromServer = true;
                    }
                    else
                    {
                        BehaviorConstants.APIAuthenticationMethodForClient = authConfig;
                    }

                    if (!retrieveFromServer)
                    {
                        authConfig = ConfigurationManager.AppSettings["APIPublicKeyForEncryption"];
                        if (string.IsNullOrEmpty(authConfig))
                        {
                            retrieveFromServer = true;
                        }
                        else
                        {
                            BehaviorConstants.APIPublicKeyForClient = authConfig;
                        }
                    }

                    if (!retrieveFromServer)
                    {
                        authConfig = ConfigurationManager.AppSettings["HMACKey"];
                        if (string.IsNullOrEmpty(authConfig))
                        {
                            retrieveFromServer = true;
                        }
                        else
                        {
                            BehaviorConstants.HmacKeyForClient = authConfig;
                        }
                    }

                    if (retrieveFromServer)
                    {
                        // By using default Web Http Binding obtain the required configuration on the server-side
                        // Use configuration proxy to avoid circular recursive calls
                        var configProxy = new ConfigurationProxy(restServiceBasePath);
                        var result = configProxy.GetAuthenticationConfiguration();
                        // The server result overwrites the local method, so local and server
                        // settings are never mixed after a fetch.
                        BehaviorConstants.APIAuthenticationMethodForClient = result.AuthenticationMode;
                        BehaviorConstants.APIPublicKeyForClient = result.APIPublicKeyForEncryption;
                        BehaviorConstants.HmacKeyForClient = result.HMACKey;
                    }
                }

                // IsDefined is case sensitive and throws on null; a value that is not a defined
                // name skips validation entirely.
                if (Enum.IsDefined(typeof(CoreAuthenticationOptions),
                                    BehaviorConstants.APIAuthenticationMethodForClient))
                {
                    var coreOption = (CoreAuthenticationOptions)Enum.Parse(typeof(CoreAuthenticationOptions), BehaviorConstants.APIAuthenticationMethodForClient);
                    // Every mode needs the HMAC key, since the headers are signed in all of them.
                    if (string.IsNullOrEmpty(BehaviorConstants.HmacKeyForClient))
                    {
                        var ex = new ErrorCodeCommonException(ErrorCode.DotNetApiHmacKeyNotSet);
                        throw ex;
                    }

                    // The public key is not required for integrated Windows authentication, where
                    // the password header is not needed.
                    if (string.IsNullOrEmpty(BehaviorConstants.APIPublicKeyForClient) &&
                        coreOption != CoreAuthenticationOptions.WINDOWS)
                    {
                        var ex = new ErrorCodeCommonException(ErrorCode.DotNetApiPublicKeyNotSet);
                        throw ex;
                    }
                }
            }
            catch (CommunicationException e)
            {
                // A protocol error carrying a server fault is converted into a fault exception
                var excp = e.InnerException as WebException;
                // Only HTTP protocol errors carry a server fault body; all others are rethrown
                // unchanged.
                if (excp == null || excp.Status != WebExceptionStatus.ProtocolError)
                {
                    throw;
                }

                var strm = excp.Response.GetResponseStream();
                var wresp = (HttpWebResponse)excp.Response;
                // Only 400 responses are parsed as JSON BaseServiceServerFault; other status codes
                // rethrow the original exception.
                if (wresp.StatusCode == HttpStatusCode.BadRequest)
                {
                    var serObj = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(BaseServiceServerFault));
                    var svrmsg = serObj.ReadObject(strm) as BaseServiceServerFault;

                    throw new IaFaultException(new IaFaultReason(svrmsg.ErrorCode, svrmsg.ErrorMessage),svrmsg.RequestId);
                }
                // Unlike the bare throw above, this resets the exception's stack trace.
                throw e;
            }

            // Use the serverside information obtained to create a smart client version of the API
            return
                EndpointUtilities.CreateWebHttpClientBinding(
                    EndpointUtilities.TargetEndpointTypeValue.Unspecified, isUsingHttps);
        }

        #region Invoke External Libraries

        /// <summary>
        /// Drops the thread's impersonation token; the nonzero/zero result is ignored by the
        /// caller.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "RevertToSelf")]
        private static extern int RevertToSelf();

        #endregion
    }
}
