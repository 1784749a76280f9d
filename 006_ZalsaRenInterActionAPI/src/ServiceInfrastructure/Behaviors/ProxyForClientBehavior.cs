namespace ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors
{
    /// <summary>
    /// Sends the id of the user the caller acts for; the server opens a proxy-for session for it.
    /// </summary>
    public class ProxyForClientBehavior : ClientHeaderBehavior
    {
        private readonly string m_ProxyForUserId;

        public ProxyForClientBehavior(string proxyForUserId)
            : base(BehaviorConstants.AuthorizationHeaderKeys.ProxyForUserIdHeaderKey)
        {
            m_ProxyForUserId = proxyForUserId;
        }

        protected override string HeaderValue
        {
            get { return m_ProxyForUserId; }
        }
    }
}
