using Interface.Foundation.Common.IAAppServer;

namespace ZalsaRen.InterAction.API.DotNet
{
    /// <summary>
    /// Details of the current connection: server, database and version information.
    /// </summary>
    public class ConnectionStatus
    {
        /// <summary>
        /// The Database Server Name of the connection that is requested.
        /// </summary>
        public string DatabaseServerName
        {
            get;
            set;
        }

        /// <summary>
        /// The Database Name of the connection that is requested.
        /// </summary>
        public string DatabaseName
        {
            get;
            set;
        }

        /// <summary>
        /// The Database Port of the connection that is requested.
        /// </summary>
        public int DatabasePort
        {
            get;
            set;
        }

        /// <summary>
        /// The core API version of the connection.
        /// </summary>
        public string CoreAPIVersion
        {
            get;
            set;
        }

        /// <summary>
        /// The dot net API version of the connection.
        /// </summary>
        public string DotNetAPIVersion
        {
            get;
            set;
        }

        /// <summary>
        /// The current authentication mode of the connection.
        /// </summary>
        public AppServerAuthenticationMode AuthenticationMode
        {
            get;
            // Only this library can set the mode; callers can read it but not change it.
            internal set;
        }
    }
}
