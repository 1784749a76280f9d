using System.Collections.Generic;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Exceptions;

namespace ZalsaRen.InterAction.API.DotNet
{
    /// <summary>
    /// This class allows for management of multiple authenticated connections, one for each mapped session token.
    /// </summary>
    public static class AuthenticatedConnectionRegistry
    {
        /// <summary>
        /// Registry of authenticated connection instances.
        /// </summary>
        private static readonly Dictionary<string, Connection> m_connections = new Dictionary<string, Connection>();

        /// <summary>
        /// Gets the number of authenticated Connection instances
        /// </summary>
        /// <returns>The number of connections</returns>
        public static int Count
        {
            get
            {
                // This counts registered connections, one per session token.
                return m_connections.Values.Count;
            }
        }

        /// <summary>
        /// Accesses a Connection object in the registry via a session token.
        /// </summary>
        /// <param name="sessionToken">Session token of the Connection object which was created as a result of authentication.</param>
        /// <returns>The connection object corresponding to the given session token.</returns>
        public static Connection GetInstance(string sessionToken)
        {
            // Throws KeyNotFoundException for an unknown token. The dictionary has no lock, so
            // calls from more than one thread need outside locking.
            return m_connections[sessionToken];
        }

        /// <summary>
        /// Creates a connection instance corresponding to the given session's session token. Only executed internally within the API code from the Authenticate method.
        /// </summary>
        /// <param name="connection">Connection object to be added to the registry.</param>
        internal static void AddInstance(Connection connection)
        {
            // A connection without a session token has not signed in, so it is rejected.
            if (connection.SessionToken == null)
            {
                throw new DotNetAPIException(ErrorCode.DotNetUnauthenticatedSessionInstance, ErrorCode.GetMeaning(ErrorCode.DotNetUnauthenticatedSessionInstance));
            }

            // Adding a token that is already registered throws ArgumentException.
            m_connections.Add(connection.SessionToken, connection);
        }

        /// <summary>
        /// Remove the entry for this session token from the connection registry.
        /// </summary>
        /// <param name="sessionToken">Session token of the connection instance to remove.</param>
        internal static void RemoveInstance(string sessionToken)
        {
            // An unknown token is ignored without error.
            m_connections.Remove(sessionToken);
        }
    }
}
