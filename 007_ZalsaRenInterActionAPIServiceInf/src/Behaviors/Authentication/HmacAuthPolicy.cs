/*
 * Decides which InterAction identity each incoming WCF service call runs as, and publishes it as
 * the current identity. Evaluate reads the identity already held by BehaviorHelper as the HMAC
 * user and the Windows identity WCF puts in the evaluation context. It then picks one of four
 * outcomes: anonymous for endpoints whose auth check reports false, the HMAC user after a bearer
 * token validates, the HMAC user after impersonation checks, or a new session opened for the
 * Windows user. The auth method and trusted-user list are fixed at construction. After choosing,
 * it stores the thread principal in the context, logs the decision and tags the cached session
 * with the Windows caller's name.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Claims;
using System.IdentityModel.Policy;
using System.Linq;
using System.Security.Principal;
using System.ServiceModel;
using System.Text;
using System.Threading;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Logging;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors.Authentication
{
    using Interface.Foundation.Common;
    using ZalsaRen.InterAction.API.Common.Enumeration;

    /// <summary>
    /// Custom authorization policy - Restricts access to IA users only
    /// </summary>
    public class HMacAuthPolicy : IAuthorizationPolicy
    {
        #region Properties

        /// <summary>
        /// These are property keys of the WCF evaluation context: the principal is written under
        /// the first, and Windows identities are read from the second.
        /// </summary>
        const string Principal_Key = "Principal";
        const string Identities_Key = "Identities";
        private CoreAuthenticationOptions m_AuthMethod;
        /// <summary>
        /// Holds lower-cased, trimmed account names allowed to act for a different HMAC user; it
        /// stays empty when no list is configured.
        /// </summary>
        private string[] m_TrustedUsersForWindowsHmac = new string[] { };
        #endregion

        /// <summary>
        /// authMethod must match a CoreAuthenticationOptions member name exactly, because
        /// Enum.Parse is called case-sensitively and throws on unknown text.
        /// </summary>
        public HMacAuthPolicy(string authMethod, string trustedUsersForWindowsHmac)
        {
            m_AuthMethod = (CoreAuthenticationOptions)Enum.Parse(typeof(CoreAuthenticationOptions), authMethod);

            if (!String.IsNullOrEmpty(trustedUsersForWindowsHmac))
            {
                // Entries may be separated by ';' or ','. For example "DOM\Svc; dom\batch" becomes
                // ["dom\svc", "dom\batch"] after the trim loop below; doubled separators leave
                // empty entries, which IsTrustedUser never matches.
                m_TrustedUsersForWindowsHmac = trustedUsersForWindowsHmac.ToLowerInvariant().Split(';', ',');
            }

            for (int userIndex = 0; userIndex < m_TrustedUsersForWindowsHmac.Length; userIndex++)
            {
                m_TrustedUsersForWindowsHmac[userIndex] = m_TrustedUsersForWindowsHmac[userIndex].Trim();
            }
        }

        #region IAuthorizationPolicy Members

        /// <summary>
        /// Always returns true, which tells WCF this policy needs no further evaluation; failures
        /// surface as exceptions instead. If no branch below matches, userToUse stays null and null
        /// is published as the current identity.
        /// </summary>
        public bool Evaluate(EvaluationContext evaluationContext, ref object state)
        {
            var hmacAuthenticatedUser = GetHmacUser();
            var windowsAuthenticatedUser = GetWindowsUser(evaluationContext);
            InterActionIdentity userToUse = null;
            var httpHeaders = BehaviorHelper.FindHttpHeaders(OperationContext.Current.RequestContext.RequestMessage);
            var jwtHandler = new Common.JwtHandler(BehaviorHelper.FindHeaderValue(httpHeaders, "Authorization"), new Core.Logging.IALogShim());
            var incomingEndpoint = OperationContext.Current.Host.Description.Name;

            // Endpoints for which the auth check reports false run anonymously: an HMAC identity
            // already marked anonymous is reused, otherwise a fresh anonymous identity is created.
            if (!HMACMessageInspector.CheckAuthForRestService(String.Empty, incomingEndpoint))
            {
                if (hmacAuthenticatedUser != null && hmacAuthenticatedUser.IsAnonymous)
                {
                    userToUse = hmacAuthenticatedUser;
                }
                else
                {
                    userToUse = HMACMessageInspector.CreateAnonymousIdentity();
                    userToUse.IsAnonymous = true;
                }
            }
            else if (jwtHandler.HasBearerToken == true)
            {
                // A bearer token in the Authorization header must validate against the configured
                // TrustedClientSecurityTokenKey and the fixed second argument. A failed check
                // throws; a valid one passes the HMAC identity through without the impersonation
                // checks below.
                if (!jwtHandler.IsValid(ClientBehaviorHelper.GetConfigAppSettings(
                                            "TrustedClientSecurityTokenKey", false),
                                        "fc443948d27440edbc8c7966bea1a900"))
                {
                    throw new SimpleErrorCodeException(ErrorCode.InvalidTrustedClientSecurityToken);
                }
                userToUse = hmacAuthenticatedUser;
            }
            else
            {
                // Takes the HMAC path when InterAction or Windows-via-HMAC mode is on, an HMAC
                // identity exists, and that identity is not Windows-typed unless it is anonymous.
                if ((BehaviorHelper.IsInterActionAuthTurnedOn(m_AuthMethod) || BehaviorHelper.IsWindowsViaHmacTurnedOn(m_AuthMethod))
                    && hmacAuthenticatedUser != null
                    && (hmacAuthenticatedUser.Authentication != AuthenticationType.Windows
                        || hmacAuthenticatedUser.IsAnonymous))
                {
                    // In Windows-via-HMAC mode, an InterAction HMAC user must be backed by a
                    // Windows caller. That caller's domain-qualified name must match the HMAC name
                    // ignoring case, or the caller must be in the trusted list; for example a
                    // trusted DOM\svc may send requests as DOM\alice.
                    if (hmacAuthenticatedUser.Authentication == AuthenticationType.InterAction
                        && BehaviorHelper.IsWindowsViaHmacTurnedOn(m_AuthMethod))
                    {
                        if (windowsAuthenticatedUser != null)
                        {
                            var impersonatedUser = AuthHelper.RetrieveUserNameWithDomain(windowsAuthenticatedUser);

                            if (!hmacAuthenticatedUser.Name.Equals(impersonatedUser, StringComparison.InvariantCultureIgnoreCase)
                                && !IsTrustedUser(windowsAuthenticatedUser.Name))
                            {
                                throw new NotImplementedException(impersonatedUser + " is not allowed to impersonate " +
                                                                  hmacAuthenticatedUser.Name.Replace(InterActionConstants.StringConstants.TempDomainName + "\\",
                                                                                                ""));
                            }
                        }
                        else
                        {
                            throw new NotImplementedException("Windows Authentication not turned on");
                        }
                    }
                    userToUse = hmacAuthenticatedUser;
                }
                else if (BehaviorHelper.IsIntegratedWindowsAuthTurnedOn(m_AuthMethod))
                {
                    // The integrated Windows path requires a Windows identity. It opens a new
                    // session for that identity, and the request runs as an InterAction identity
                    // carrying that session's account name and token.
                    if (windowsAuthenticatedUser == null)
                    {
                        throw new SimpleErrorCodeException(ErrorCode.WindowsAuthenticationDisabledInRestServerAPI);
                    }

                    CoreSession session = BeginSession(windowsAuthenticatedUser);
                    userToUse = new InterActionIdentity(session.User.AccountName, AuthenticationType.InterAction);
                    userToUse.SessionToken = session.Token;
                }
            }

            // Must run before the principal is captured on the next line and before the session
            // lookup below, which reads the token back through GetCurrentIdentity.
            BehaviorHelper.SetCurrentIdentity(userToUse);

            evaluationContext.Properties[Principal_Key] = Thread.CurrentPrincipal;

            LogAuthenticationCall(hmacAuthenticatedUser, windowsAuthenticatedUser, userToUse);

            // If userToUse is still null here (no branch matched) no session is tagged. The
            // cached session is tagged with the Windows caller's name.
            if (windowsAuthenticatedUser != null && userToUse != null && !userToUse.IsAnonymous)
            {
                CoreSession session = CoreSessionCache.Instance.GetByToken(BehaviorHelper.GetCurrentIdentity().SessionToken);
                session.WindowsUserName = windowsAuthenticatedUser.Name;
            }
            return true;
        }

        /// <summary>
        /// Matching is case-insensitive because the input is lower-cased and compared against the
        /// already lower-cased list; a null or empty name is never trusted.
        /// </summary>
        private bool IsTrustedUser(string p)
        {
            if (!String.IsNullOrEmpty(p) && m_TrustedUsersForWindowsHmac.Contains(p.ToLowerInvariant()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes one information entry per evaluation, listing the auth method and whichever of
        /// the Windows, HMAC and chosen user names are present. The session token appears only as
        /// '***' when set, or as empty quotes otherwise.
        /// </summary>
        private void LogAuthenticationCall(InterActionIdentity hmacAuthenticatedUser,
                                           WindowsIdentity windowsAuthenticatedUser,
                                           InterActionIdentity userToUse)
        {
            var messageBuilder = new StringBuilder();
            messageBuilder.Append("Authentication method - ");
            messageBuilder.AppendLine(m_AuthMethod.ToString());

            if (windowsAuthenticatedUser != null)
            {
                messageBuilder.Append("Windows user Name ");
                messageBuilder.AppendLine(windowsAuthenticatedUser.Name);
            }
            if (hmacAuthenticatedUser != null)
            {
                messageBuilder.Append("HMAC user Name ");
                messageBuilder.Append(hmacAuthenticatedUser.Name.Replace(InterActionConstants.StringConstants.TempDomainName + "\\", ""));
            }
            if (userToUse != null)
            {
                messageBuilder.Append("Authenticated user Name ");
                messageBuilder.Append(userToUse.Name);
                messageBuilder.Append("-- Session token = ");
                messageBuilder.Append("'");
                messageBuilder.Append(String.IsNullOrEmpty(userToUse.SessionToken) ? String.Empty : "***");
                messageBuilder.Append("'");
            }
            var newLog = new LogEntryModel()
            {
                Level = LogLevel.Information,
                Action = LogAction.UserAuthenticated,
                ApplicationId = InterActionConstants.ApplicationId.RESTAPI,
                ClassName = this.GetType().Name,
                MethodName = "Evaluate",
                LogMessage = messageBuilder.ToString()
            };

            // The entry is tagged with this host's primary non-loopback IP address.
            var nonLoopbackIPAddress = new Interface.Foundation.Common.NonLoopbackIPAddress();
            newLog.HostMachine = nonLoopbackIPAddress.PrimaryIPAddress;
            var ialoggerNew = new IALog();
            ialoggerNew.Log(newLog);
        }
        /// <summary>
        /// Returns the first entry of the context's Identities list only when it is a
        /// WindowsIdentity. A missing key, a value of another type or a non-Windows first entry
        /// gives null; an empty list makes the indexer throw.
        /// </summary>
        private WindowsIdentity GetWindowsUser(EvaluationContext evaluationContext)
        {
            if (evaluationContext.Properties.ContainsKey(Identities_Key))
            {
                var identities = evaluationContext.Properties[Identities_Key] as List<IIdentity>;

                if (identities != null)
                {
                    var windowsIdentity = identities[0] as WindowsIdentity;
                    return windowsIdentity;
                }
            }

            return null;
        }

        private InterActionIdentity GetHmacUser()
        {
            return BehaviorHelper.GetCurrentIdentity();
        }

        /// <summary>
        /// Maps the Windows account to its domain-qualified name, opens a session for that known
        /// user, adds the session to CoreSessionCache, then applies any proxy-for header to it.
        /// </summary>
        private CoreSession BeginSession(WindowsIdentity identity)
        {
            string userAccountName = MapIdentityToIAUser(identity);

            CoreSession session = BehaviorHelper.OpenSessionForKnownUser(userAccountName);

            // Cache this session for the future
            CoreSessionCache.Instance.Add(session);

            TestForProxyIfAvailable(session);

            return session;
        }

        private void TestForProxyIfAvailable(CoreSession session)
        {
            // Proxying is optional: only when the x-ln-proxyfor-userid header carries a value is
            // that value parsed as a DomainId and the session set to act for that user.
            System.ServiceModel.Channels.Message incomingMessage = OperationContext.Current.RequestContext.RequestMessage;
            var httpHeaders = BehaviorHelper.FindHttpHeaders(incomingMessage);
            var proxyUserIdKey = BehaviorHelper.FindHeaderValue(httpHeaders, BehaviorConstants.AuthorizationHeaderKeys.ProxyForUserIdHeaderKey);
            if (!String.IsNullOrEmpty(proxyUserIdKey))
            {
                session.ProxyFor(DomainId.Parse(proxyUserIdKey));
            }
        }

        private string MapIdentityToIAUser(WindowsIdentity identity)
        {
            return AuthHelper.RetrieveUserNameWithDomain(identity);
        }
        #endregion

        #region IAuthorizationComponent Members
        /// <summary>
        /// Created once when the type is initialized and shared by every instance, so all policy
        /// instances report the same Id.
        /// </summary>
        private static string id = Guid.NewGuid().ToString();
        public ClaimSet Issuer
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return ClaimSet.System; }
        }

        public string Id
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return id; }
        }
        #endregion
    }
}
