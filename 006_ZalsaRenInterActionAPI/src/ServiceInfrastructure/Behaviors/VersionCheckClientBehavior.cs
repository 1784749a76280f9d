using System;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors
{
    /// <summary>
    /// Sends the client API version with each call, for the server's version check.
    /// </summary>
    public class VersionCheckClientBehavior : ClientHeaderBehavior
    {
        private readonly Version m_ClientVersion;

        public VersionCheckClientBehavior(Version clientVersion)
            : base(BehaviorConstants.ClientVersionHeaderKey)
        {
            m_ClientVersion = clientVersion;
        }

        protected override string HeaderValue
        {
            get { return m_ClientVersion?.ToString(); }
        }
    }
}
