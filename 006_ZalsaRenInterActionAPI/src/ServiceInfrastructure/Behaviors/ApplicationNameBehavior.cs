namespace ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors
{
    /// <summary>
    /// Sends the calling application's name with each call; the server stores it on the session.
    /// </summary>
    public class ApplicationNameBehavior : ClientHeaderBehavior
    {
        private readonly string m_ApplicationName;

        public ApplicationNameBehavior(string applicationName)
            : base(BehaviorConstants.IncludeCallerAppName)
        {
            m_ApplicationName = applicationName;
        }

        protected override string HeaderValue
        {
            get { return m_ApplicationName; }
        }
    }
}
