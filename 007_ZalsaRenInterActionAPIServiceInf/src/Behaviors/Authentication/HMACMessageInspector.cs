using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Web;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Exceptions;
using Interface.Foundation.Common;
using Interface.Foundation.Common.Session;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors.Authentication
{
    /// <summary>
    /// Runs on every incoming request of every endpoint. It authenticates REST requests from the
    /// x-ln headers and stores the resulting identity on the request message.
    /// </summary>
    internal class HMACMessageInspector : IDispatchMessageInspector
    {
        private const string UriMatchedRESTKey = "UriMatched";                  // Description at https://msdn.microsoft.com/library/system.servicemodel.dispatcher.endpointdispatcher.usemessagepropertyname%28v=vs.100%29.aspx     
        private const string UriTemplateMatchResultsRESTKey = "UriTemplateMatchResults";

        private double m_TokenExpirationInMilliSeconds;
        private bool isWindowsViaHmacOn;
        private bool isIntegratedWindowsOn;
        private bool hMacOn = true;
        private bool m_ThrowExceptionIfNoHmac = true;

        public HMACMessageInspector(CoreAuthenticationOptions authType, double tokenTimeoutInMinutes)
        {
            hMacOn = BehaviorHelper.IsInterActionAuthTurnedOn(authType);
            isWindowsViaHmacOn = BehaviorHelper.IsWindowsViaHmacTurnedOn(authType);
            isIntegratedWindowsOn = BehaviorHelper.IsIntegratedWindowsAuthTurnedOn(authType);
            // Minutes to milliseconds, e.g. 5 gives 300000. This is the largest clock difference
            // allowed in either direction.
            m_TokenExpirationInMilliSeconds = tokenTimeoutInMinutes * 60 * 1000;
        }

        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        {
            // In pure WINDOWS mode this inspector does nothing. Returning null means
            // BeforeSendReply gets no correlation state.
            if (hMacOn || isWindowsViaHmacOn)
            {
                PerformHmacAuthentication(request, instanceContext);
            }

            return null;
        }

        private void PerformHmacAuthentication(Message request, InstanceContext instanceContext)
        {
            // START Determine the method to authenticate against
            string requestedAction = string.IsNullOrEmpty(request.Headers.Action) ? null : request.Headers.Action;

            string serverSideRequestUri = string.Empty;

            string serviceName = instanceContext.Host.Description.Name;
            string requestUri = string.Empty;

            MessageProperties incomingMessageProperties = OperationContext.Current.IncomingMessageProperties;
            bool isRestRequest = TestForRest(incomingMessageProperties);

            // Only REST requests are examined. Other requests leave any identity untouched here.
            if (isRestRequest)
            {
                // Bonus: parse out uris to get operation name - Example: http://localhost:8042/Version/Get 
                var reqMsgProperty = BehaviorHelper.FindHttpHeaders(request);                                                                       //eg: GET
                requestedAction = reqMsgProperty.Method.ToLowerInvariant();

                // As per http://msdn.microsoft.com/en-us/library/vstudio/aa702340.aspx section: Message.To
                // message.Headers.To Gives absolute URI to which the message was sent.
                // Example of absolute URI: http://localhost:8042/v6.3/version
                string currentUri = request.Headers.To.AbsoluteUri.ToLowerInvariant();

                // Get the base address with the same scheme as the request - there is one base address per scheme (http/https) inside ServiceModel.
                var host = instanceContext.Host.BaseAddresses.First(uri => request.Headers.To.Scheme == uri.Scheme);

                string relativeAction = currentUri.Replace(host.AbsoluteUri.ToLowerInvariant(), string.Empty);

                // Incase there is a request to Mex Endpoint - Remove /trust once its obtained - otherwise sig will not match at server since there is no /trust in it
                // This is needed so that when client needss to get MEX data, it can explictly identify that this is needed
                // If we are not able to do SIG match with /trust in request uri, then request does not contain HMAC auth - so identity will be marked as anonymous incorrectly (and eventually we fail).
                relativeAction = relativeAction.Replace("/trust", string.Empty);
                requestedAction = string.Format("{0} {1}", requestedAction, relativeAction);
                                
                // See the docs here http://msdn.microsoft.com/en-us/library/vstudio/aa702364(v=vs.100).aspx
                // Also interesting difference between these: http://stackoverflow.com/questions/3022282/whats-the-difference-between-the-request-url-and-raw-url-in-an-mvc-controller
                serverSideRequestUri = currentUri.Replace(host.AbsoluteUri.ToLowerInvariant(), string.Empty);

                // Now decode fully for relative identifier only - For example ( to find "dog" ) hello/dog  would still look like  hello/%5Cu2028dog, for reason : WCF
                requestUri = HttpUtility.UrlDecode(serverSideRequestUri);

                //Remove first slash /
                requestUri = requestUri.TrimStart('/');

                // Some api calls needs no auth/no header info to complete - example get HELP output
                // So we create an ANON identity for them.
                if (isRestRequest && !CheckAuthForRestService(requestUri, serviceName))
                {
                    CreateAnonymousIdentity();
                    // The anonymous identity is flagged so later code can tell it apart from a
                    // failed login.
                    BehaviorHelper.GetCurrentIdentity().IsAnonymous = true;
                    return;
                }

                HttpRequestMessageProperty httpRequestMessageProperty = BehaviorHelper.FindHttpHeaders(request);           // This wont be none. Reason: IIS. More: http://stackoverflow.com/questions/16824676/null-reference-exception-when-trying-to-access-request-headers-with-wcf-rest?rq=1
                string serviceAuthHeaderValue = BehaviorHelper.FindHeaderValue(httpRequestMessageProperty, "x-ln-authentication");
            
                // START Authorize with selected Auth type
                if (string.IsNullOrEmpty(serviceAuthHeaderValue))
                {
                    #region Use Integrated Windows Authentication
                    // With no auth header, INTERACTIONHMACORWINDOWSHMAC treats this as an error.
                    // Every other mode clears the identity and lets the request go on without one.
                    if (hMacOn && isWindowsViaHmacOn)
                    {
                        CoreSession.HandleAuthenticationError("The API Server is configured to require HMAC headers, but they are not present in the HTTP request.  Please contact your system administrator for more information.");
                    }
                    #endregion

                    BehaviorHelper.ClearCurrentIdentity();
                }
                else
                {
                    // Managed InterAction authentication
                    ValidateHmacAndAuthenticate(request, requestedAction);
                }
                // END Authorize with selected Auth type
            }
        }

        /// <summary>
        /// Return false if Service Name is ConfigurationService or UnAuthenticatedService or HelpService
        /// </summary>
        /// <param name="entityName"></param>
        /// <param name="serviceName"></param>
        /// <returns></returns>
        internal static bool CheckAuthForRestService(string entityName, string serviceName)
        {
            // Needs OperationContext.Current, so this method only works inside a WCF operation.
            MessageProperties incomingMessageProperties = OperationContext.Current.IncomingMessageProperties;

            // http://msdn.microsoft.com/en-IN/library/ee324151.aspx - Friendly Name of operation. 
            if (incomingMessageProperties.ContainsKey(HelpDescription.PropertyName) && incomingMessageProperties[HelpDescription.PropertyName] != null)
            {
                // during Help method invocation
                return false;
            }

            // Service names are compared case-insensitively.
            if (serviceName.Equals("configurationservice", StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }
           
            if (serviceName.Equals("unauthenticatedservice", StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// This header does following:
        /// 1. Extracts & Validates HMAC signature
        /// 2. Starts a session
        /// 3. ProxyFor session if proxyfor message header is set
        /// 4. Creates an identity for the service
        /// </summary>
        /// <param name="request"></param>
        private void ValidateHmacAndAuthenticate(Message request, string requestedAction)
        {
            HttpRequestMessageProperty reqMsgProperty = BehaviorHelper.FindHttpHeaders(request);
            string userNameForHeader = BehaviorHelper.FindHeaderValue(reqMsgProperty, "x-ln-username");
            string proxyForUser = BehaviorHelper.FindHeaderValue(reqMsgProperty, "x-ln-proxyfor-userid");
            
            // Validate HMAC signature
            AuthenticationType authenticationType = ValidateHmacSignature(requestedAction, reqMsgProperty, userNameForHeader);

            string token = null;

            // Perform Authentication
            switch (authenticationType)
            {
                case AuthenticationType.InterActionLogin:
                    // InterAction Authentication via HMAC
                    if (!hMacOn)
                    {
                        CoreSession.HandleAuthenticationError("InterAction Authentication is not allowed in the API Server configuration.  Please contact your system administrator for more information.");
                    }

                    string strEncryptedPassword = BehaviorHelper.FindHeaderValue(reqMsgProperty, "x-ln-password");   //Password is optional in as it can be passed via SOAP Header

                    // Start the session
                    CoreSession lnSession = new CoreSession();
                    ((BaseSession)lnSession).OpenSession(userNameForHeader, AuthHelper.DecryptForTransport(strEncryptedPassword));
                    lnSession.CallerAppName = BehaviorHelper.GetCallerAppName();
                    // The session is cached before ProxyFor. The token is read again afterwards,
                    // so the identity carries the token as it stands after proxying.
                    CoreSessionCache.Instance.Add(lnSession);

                    token = lnSession.Token;

                    if (!string.IsNullOrEmpty(proxyForUser))
                    {
                        // If the API user is authorized, access session data for Proxied User and create a new Proxy Sesssion:
                        lnSession.ProxyFor(DomainId.Parse(proxyForUser));
                        token = lnSession.Token;
                    }

                    break;
                case AuthenticationType.WindowsUsingHMAC:

                    if (!isWindowsViaHmacOn)
                    {
                        CoreSession.HandleAuthenticationError("Windows Authentication with HMAC is not allowed in the API Server configuration.  Please contact your system administrator for more information.");
                    }

                    CoreSession windowsSession = BehaviorHelper.OpenSessionForKnownUser(userNameForHeader);
                    windowsSession.CallerAppName = BehaviorHelper.GetCallerAppName();
                    CoreSessionCache.Instance.Add(windowsSession);

                    token = windowsSession.Token;

                    if (!string.IsNullOrEmpty(proxyForUser))
                    {
                        // If the API user is authorized, access session data for Proxied User and create a new Proxy Sesssion:
                        windowsSession.ProxyFor(DomainId.Parse(proxyForUser));
                        token = windowsSession.Token;
                    }

                    break;
                case AuthenticationType.Anonymous:
                    // The anonymous identity was already set in ValidateHmacSignature, so no
                    // authenticated identity is created.
                    return;
            }

            CreateAuthenticatedIdentity(authenticationType, userNameForHeader, token);
        }
        
        /// <summary>
        /// This method checks the allowed clock skew and verifies the request signature
        /// </summary>
        private AuthenticationType ValidateHmacSignature(string requestedAction, HttpRequestMessageProperty reqMsgProperty, string headerUserName)
        {
            string timestampHeader = BehaviorHelper.FindHeaderValue(reqMsgProperty, "x-ln-timestamp");    // REST 
            string authTypeHeader = BehaviorHelper.FindHeaderValue(reqMsgProperty, "x-ln-authtype");      // REST
            string authHeader = BehaviorHelper.FindHeaderValue(reqMsgProperty, "x-ln-authentication");     // REST

            // All four headers are required. Any one that is missing or empty takes this branch.
            if (string.IsNullOrEmpty(headerUserName) || string.IsNullOrEmpty(timestampHeader) || 
                string.IsNullOrEmpty(authTypeHeader) || string.IsNullOrEmpty(authHeader))
            {
                if (m_ThrowExceptionIfNoHmac)
                {
                    throw new SimpleErrorCodeException(ErrorCode.InvalidAuthHeaders);
                }
                else
                {
                    CreateAnonymousIdentity();

                    return AuthenticationType.Anonymous;
                }
            }

            // START Check to make sure that timestamp is within acceptable range
            DateTime timestamp = DateTime.Parse(timestampHeader);
            // DateTime.Parse uses the current culture and throws on bad text. The parsed value is
            // compared with server local time.
            TimeSpan timeDifferenceFromCurTime = DateTime.Now.Subtract(timestamp);
            
            // Check for Timespan skew Direction difference - Server time vs Client Time
            if (timeDifferenceFromCurTime.TotalMilliseconds < 0)
            {
                timeDifferenceFromCurTime = TimeSpan.FromMilliseconds(-1 * timeDifferenceFromCurTime.TotalMilliseconds);
            }

            if (timeDifferenceFromCurTime.TotalMilliseconds > m_TokenExpirationInMilliSeconds)
            {
                SimpleErrorCodeException lnException = new SimpleErrorCodeException(ErrorCode.InvalidSessionToken);
                throw lnException;
            }
            // END Check to make sure that timestamp is within acceptable range

            AuthenticationType authenticationType = (AuthenticationType)Enum.Parse(typeof(AuthenticationType), authTypeHeader);

            // START Calculate the request signature and verify it
            //Signature generated earlier were made for lowercase url
            //WCF does the complete transform to lower case for entire url.
            //We explictly encode some of the param in query string. Eg taskCompleted=A%2BB%5C 
            //This conversion to lower case happens between Client and Server (due to explicit encoding in URL by client). That sole reason of request url conversion to lower back
            string requestSignature = BehaviorHelper.GenerateSignature(requestedAction, headerUserName, timestampHeader);

            // The comparison ignores case. On a mismatch, a second signature over the URL-decoded
            // action is tried before the request is rejected.
            if (!string.Equals(authHeader, requestSignature, StringComparison.InvariantCultureIgnoreCase))
            {
                // Some signatures were made by clients for the url-decoded request, so retry with the decoded action

                // Incase this also fails << Service Fault >>
                string requestSignatureInvariant = BehaviorHelper.GenerateSignature(HttpUtility.UrlDecode(requestedAction), headerUserName, timestampHeader);

                if(!string.Equals(authHeader, requestSignatureInvariant, StringComparison.InvariantCultureIgnoreCase))
                    CoreSession.HandleAuthenticationError("The HMAC signatures (between the request and the server) do not match.  The message may have been tampered with.  Please contact your system administrator for more information.");
            }
            // END Calculate the request signature and verify it
                       
            return authenticationType;
        }

        #region REST Methods
        /// <summary>
        /// This test determines if its REST
        /// </summary>
        /// <param name="msgProps"></param>
        /// <returns></returns>
        private static bool TestForRest(MessageProperties msgProps)
        {
            // A request counts as REST only when the UriMatched property is present and true.
            return msgProps.ContainsKey(UriMatchedRESTKey) && (bool)msgProps[UriMatchedRESTKey];
        }

        /// <summary>
        /// This test determines if its WCF
        /// </summary>
        /// <param name="requestedAction"></param>
        /// <returns></returns>
        private static bool TestForWcf(string requestedAction)
        {
            return !(requestedAction == null);
        }
        #endregion

        internal static InterActionIdentity CreateAnonymousIdentity()
        {
            // Anonymous identities carry an empty user name and no session token.
            InterActionIdentity identity = new InterActionIdentity(string.Empty, AuthenticationType.Anonymous);

            BehaviorHelper.SetCurrentIdentity(identity);

            return identity;
        }

        private static void CreateAuthenticatedIdentity(AuthenticationType authenticationType, string userName, string token)
        {
            InterActionIdentity identity = new InterActionIdentity(userName, authenticationType)
            {
                SessionToken = token
            };

            // Create a new identity object corresponding to the request's credentials.
            BehaviorHelper.SetCurrentIdentity(identity);
        }

        public void BeforeSendReply(ref Message reply, object correlationState)
        {
            //so that CoreRequest.CurrentInstance will point to next Message
            CoreRequest.CurrentInstance = null;
        }
    }
}
