using ZalsaRen.InterAction.API.Common;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors
{
    /// <summary>
    /// Sends the connection's reserved key with each call of the reserved services, which refuse
    /// calls without the key they are configured with.
    /// </summary>
    public class ReservedIdAdditionBehavior : ClientHeaderBehavior
    {
        private readonly IConnection m_Connection;

        public ReservedIdAdditionBehavior(IConnection connection)
            : base(BehaviorConstants.AuthorizationHeaderKeys.ReservedIdHeaderKey)
        {
            m_Connection = connection;
        }

        protected override string HeaderValue
        {
            get { return m_Connection?.ReservedKeyCode; }
        }
    }
}
