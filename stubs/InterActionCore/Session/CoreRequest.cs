// Stands in for the core's request context (ZalsaRen.InterAction.API.Core.CoreRequest): the session a
// call runs under, its request id, and the directors of the core stand-in (see CoreDirectors).
using System;
using ZalsaRen.InterAction.API.Core.Controllers;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;

namespace ZalsaRen.InterAction.API.Core
{
    public class CoreRequest
    {
        [ThreadStatic]
        private static CoreRequest m_CurrentInstance;

        public CoreRequest(CoreSession session) : this(session, Guid.NewGuid().ToString())
        {
        }

        public CoreRequest(CoreSession session, string requestId)
        {
            Session = session;
            RequestId = requestId;
            Directors = new CoreDirectors(this);
            Controllers = new CoreControllers(this);
            m_CurrentInstance = this;
        }

        public static CoreRequest CurrentInstance
        {
            get { return m_CurrentInstance; }
            set { m_CurrentInstance = value; }
        }

        public CoreSession Session { get; }

        public string RequestId { get; }

        public CoreDirectors Directors { get; }

        public CoreControllers Controllers { get; }

        public Logging.RequestPerformanceHistory PerformanceHistory => new Logging.RequestPerformanceHistory(this);

        public UserModel User => Session?.User;
    }
}
