// Stands in for the core's session cache (ZalsaRen.InterAction.API.Core.CoreSessionCache): open sessions
// by token, in memory.
using System.Collections.Concurrent;

namespace ZalsaRen.InterAction.API.Core
{
    public class CoreSessionCache
    {
        private readonly ConcurrentDictionary<string, CoreSession> m_Sessions = new ConcurrentDictionary<string, CoreSession>();

        public static CoreSessionCache Instance { get; } = new CoreSessionCache();

        public void Add(CoreSession session)
        {
            m_Sessions[session.Token] = session;
        }

        public CoreSession GetByToken(string token)
        {
            CoreSession session;
            return token != null && m_Sessions.TryGetValue(token, out session) ? session : null;
        }

        public bool IsTokenAuthenticated(string token)
        {
            return GetByToken(token) != null;
        }

        public bool ValidateToken(string token)
        {
            return IsTokenAuthenticated(token);
        }

        public void RemoveByToken(string token)
        {
            CoreSession removed;
            if (token != null)
            {
                m_Sessions.TryRemove(token, out removed);
            }
        }
    }
}
