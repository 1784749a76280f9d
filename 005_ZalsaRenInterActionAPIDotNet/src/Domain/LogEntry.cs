using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.DotNet.Domain
{
    /// <summary>
    /// A single log record with its source, context and message. Every property is a plain setter;
    /// no value is checked or defaulted here.
    /// </summary>
    public class LogEntry : ILogEntry
    {
        /// <summary>
        /// Gets/Sets the application id
        /// </summary> 
        public DomainId ApplicationId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets the feature group used for filtering
        /// </summary>
        public LogLevel Level
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets the user created specified string
        /// </summary>
        public string Category
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets the log actions
        /// </summary>
        public LogAction Action
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets the user created group identifier
        /// </summary>
        public string GroupId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets the class Name
        /// </summary>
        public string ClassName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets the method name
        /// </summary>
        public string MethodName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets the client machine name
        /// </summary>
        public string ClientMachine
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets the server machine name
        /// </summary>
        public string HostMachine
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets the logging messages
        /// </summary>
        public string LogMessage
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets the stack trace
        /// </summary>
        public string StackTrace
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets the user id
        /// </summary>
        public DomainId UserId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets the zero based thread-id
        /// </summary>
        public int ThreadId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets the log entry creation date and time
        /// </summary> 
        public System.DateTime? CreateDateTime
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets the log entry creation date and time in string format
        /// </summary> 
        public string CreateDateTimeString
        {
            // Read-only text form of CreateDateTime, e.g. 2024-03-05T14:07:09.123; the literal
            // separators keep it culture independent.
            get
            {
                // An unset creation time gives an empty string rather than null.
                if (CreateDateTime == null)
                {
                    return "";
                }
                // The 24-hour clock with milliseconds is used, and no time zone offset is written.
                return CreateDateTime.Value.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff");
            }
        }
    }
}
