using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ServiceModel;
using System.Net.Sockets;
using System.Configuration;
using System.IO;
using System.Threading;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.REST.Proxy;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Responses;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    /// <summary>
    /// Provides a wrapper for read and write operations with a log
    /// </summary>
    public class LogManager : BaseManager
    {
        #region Private Data Members

        /// <summary>
        /// Keys looked up in the application's appSettings; matching is on the trimmed key as read
        /// from configuration.
        /// </summary>
        private const string m_logToFileKey = "LogToFile";
        private const string m_logPathKey = "LogPath";
        private const string m_logLevelKey = "LogLevel";

        /// <summary>
        /// Without a LogToFile setting, nothing is written to local files and LogPath is not
        /// required.
        /// </summary>
        private const bool m_defaultLogToFile = false;
        /// <summary>
        /// Fixed retention; no configuration key overrides it. For example, at noon today, files
        /// older than noon seven days ago are candidates for deletion.
        /// </summary>
        private const int m_defaultDaysToKeepLog = 7;
        private const LogLevel m_defaultLogSeverity = LogLevel.All;

        /// <summary>
        /// Set once by the first LogManager built in the process; every later instance shares these
        /// statics.
        /// </summary>
        private static bool m_staticsInitialized = false;
        private static TextFileTraceLogWriter m_textFileWriter = null;

        private const string m_logPrefix = "ApiClient";

        private static bool m_logToFile;
        private static string m_logPath;
        private static LogLevel m_logLevel;
        private static int m_daysToKeepLog;
        #endregion

        #region Constructors

        internal LogManager()
            : this(null)
        {
        }
        /// <summary>
        /// Guards the one-time static initialization and reads of m_logToFile across threads.
        /// </summary>
        private static object m_staticLock = new object();

        internal LogManager(Connection connection)
            : base(connection)
        {
            // The flag check and the initialization sit inside the same lock, so two constructors
            // racing on different threads cannot both run InitializeStatics.
            lock (m_staticLock)
            {
                if (!m_staticsInitialized)
                {
                    InitializeStatics();
                }
            }
        }

        // Initialize the statics if they haven't already been
        internal void InitializeStatics()
        {
            // Reading through a StringDictionary makes key lookups below case-insensitive. Each
            // key is trimmed and only its first value is kept, so a key repeated in configuration
            // contributes a single value.
            StringDictionary inputTable = new System.Collections.Specialized.StringDictionary();
            bool initSucceeded = true;

            // Get the configuration appsettings
            foreach (string key in ConfigurationManager.AppSettings.Keys)
            {
                string[] values = ConfigurationManager.AppSettings.GetValues(key);
                inputTable[key.Trim()] = values[0].Trim();
            }

            AppSettingsReader reader = new AppSettingsReader();

            // START: Initialize LogEntry and Log related static variables
            // LogToFile
            if (inputTable.ContainsKey(m_logToFileKey))
            {
                string logToFileValue = inputTable[m_logToFileKey];
                // Only the exact strings "0" and "1" are accepted. "true", "false" or an empty
                // value make the constructor throw.
                if (logToFileValue == "0")
                    m_logToFile = false;
                else if (logToFileValue == "1")
                    m_logToFile = true;
                else
                    throw new DotNetAPIException(ErrorCode.DotNetInvalidLogToFileValue);
            }
            else
            {
                // When LogToFile is absent, a LogPath can still be read, and old files under it
                // are still pruned.
                m_logToFile = m_defaultLogToFile;
            }

            // LogPath
            if (inputTable.ContainsKey(m_logPathKey))
                m_logPath = inputTable[m_logPathKey];
            else if (m_logToFile)
                throw new DotNetAPIException(ErrorCode.DotNetMissingLogPathValue);
            
            // Creating a missing directory clears initSucceeded even when the creation works.
            // Old-file cleanup then waits for a later process start, because a directory that was
            // just created holds nothing to prune.
            if (m_logToFile && !String.IsNullOrEmpty(m_logPath) && !Directory.Exists(m_logPath))
            {
                initSucceeded = false;
                try
                {
                    Directory.CreateDirectory(m_logPath);
                }
                catch (Exception e)
                {
                    // A failure to create the directory goes to the event log rather than being
                    // thrown, so construction continues. File writes then fail later, when an
                    // entry is written.
                    FileLogWriter.WriteExceptionToEventLog(new LogEntry()
                    {
                        Action = LogAction.DotNetAPI,
                        ApplicationId = InterActionConstants.ApplicationId.DotNetAPI,
                        Level = LogLevel.Error
                    }, e);
                }
            }

            // Always retain 7 days of filelog history by default
            m_daysToKeepLog = m_defaultDaysToKeepLog;

            // LogLevel
            if (m_logToFile)
            {
                // LogLevel is only read when file logging is on. Otherwise m_logLevel keeps its
                // default field value and an invalid LogLevel setting goes unnoticed.
                if (inputTable.ContainsKey(m_logLevelKey))
                {
                    string logLevelValue = inputTable[m_logLevelKey];

                    ExtensibleEnum<LogLevel> levelEnum = new ExtensibleEnum<LogLevel>(logLevelValue);
                    // An unparsable level throws rather than falling back to the default, so a
                    // typo in configuration stops construction.
                    if (!levelEnum.TryParse(out m_logLevel))
                        throw new DotNetAPIException(ErrorCode.DotNetInvalidLogLevelValue);
                }
                else
                {
                    m_logLevel = m_defaultLogSeverity;
                }

                // Initialize TextFileWriter with path & prefix
                m_textFileWriter = new TextFileTraceLogWriter(m_logPath, m_logPrefix);
            }

            // A null or empty path skips cleanup. DeleteOldLogFiles would otherwise throw on a
            // null path.
            if (!String.IsNullOrEmpty(m_logPath))
            {
                if (initSucceeded)
                    // Remove older log files based on the setting for preserving logs
                    DeleteOldLogFiles();
            }
            // END: Initialize LogEntry And Log related static variables


            m_staticsInitialized = true;
            #endregion
        }

        /// <summary>
        /// Logs a message to back-end ILog table and to the File system specified as being used for logging
        /// </summary>
        /// <param name="severity">The severity of the log message</param>
        /// <param name="category">The category of the log message. Limited to 64 characters.</param>
        /// <param name="action">The action performed by the user. 
        /// Check the file InterActionAPIConstants for values</param>
        /// <param name="applicationID">The application ID</param>
        /// <param name="className">name of the class from which this log message is being invoked</param>
        /// <param name="methodName">name of the method from which this log message is being invoked</param>
        /// <param name="message">The log message</param>
        /// <param name="groupID">An identifier from the calling application to use for logically grouping log entries</param>
        /// <returns>1 if successful, 0 if log level doesn't satisfy the minimum level, -1 on failure (e.g., if connection is broken).</returns>
        public int Log(LogLevel severity, String category, LogAction action, DomainId applicationID,
                       string className, string methodName, string message, string groupID)
        {
            // Determine whether logging is disabled due to client-side errors only
            bool isLoggingFailed = false;
            // A failure to find a non-loopback address abandons the whole entry with -1. Neither
            // the file nor the server gets it.
            string ipAddress = RetrieveClientIpAddress(out isLoggingFailed);

            if (isLoggingFailed)
                return -1; // we can't log anything!

            LogEntry logEntry = new LogEntry();
            logEntry.ApplicationId = applicationID;
            logEntry.ClassName = className;
            logEntry.MethodName = methodName;
            logEntry.Category = category;
            logEntry.ClientMachine = ipAddress;
            logEntry.LogMessage = message;
            logEntry.GroupId = groupID;
            // UserId stays null before authentication. The server path still returns -1 in that
            // case, but the file write happens first.
            logEntry.UserId = CurrentConnection.HasAuthenticated ? CurrentConnection.UserId : null;
            logEntry.ThreadId = Thread.CurrentThread.ManagedThreadId;

            return Log(severity, action, logEntry);
        }

       
        /// <summary>
        /// Same as the overload above, except that Category is never set.
        /// </summary>
        [Obsolete("Use Log(Loglevel severity, LogAction action, DomainId applicationID,...) instead.", false)]
        public int Log(LogLevel severity, LogAction action, DomainId applicationID,
                       string className, string methodName, string message, string groupID)
        {
            // Determine whether logging is disabled due to client-side errors only
            bool isLoggingFailed = false;
            string ipAddress = RetrieveClientIpAddress(out isLoggingFailed);

            if (isLoggingFailed)
                return -1; // we can't log anything!

            LogEntry logEntry = new LogEntry();
            logEntry.ApplicationId = applicationID;
            logEntry.ClassName = className;
            logEntry.MethodName = methodName;
            logEntry.ClientMachine = ipAddress;
            logEntry.LogMessage = message;
            logEntry.GroupId = groupID;
            logEntry.UserId = CurrentConnection.HasAuthenticated ? CurrentConnection.UserId : null;
            logEntry.ThreadId = Thread.CurrentThread.ManagedThreadId;

            return Log(severity, action, logEntry);
        }

        private static string RetrieveClientIpAddress(out bool isLoggingFailed)
        {
            // Determine whether logging is disabled due to client-side errors only
            isLoggingFailed = false;
            // obtain client machine IP Address
            string ipAddress = string.Empty;
            try
            {
                NonLoopbackIPAddress ipAddr = new NonLoopbackIPAddress();
                ipAddress = ipAddr.PrimaryIPAddress;
            }
            catch (Exception)
            {
                // Any exception here, including an environment with no usable network interface,
                // becomes the -1 "cannot log" result for callers.
                isLoggingFailed = true; // we can't log anything!
            }
            return ipAddress;
        }

        /// <summary>
        /// Logs a message to back-end ILog table and to the File system specified as being used for logging
        /// </summary>
        /// <param name="severity">The severity of the log message</param>
        /// <param name="action">The action performed by the user. 
        /// Check the file InterActionAPIConstants for values</param>
        /// <param name="applicationID">The application ID</param>
        /// <param name="className">name of the class from which this log message is being invoked</param>
        /// <param name="methodName">name of the method from which this log message is being invoked</param>
        /// <param name="message">The log message</param>
        /// <param name="groupID">An identifier from the calling application to use for logically grouping log entries</param>
        /// <param name="sourceIP">The client machine source IP address</param>
        /// <param name="hostIP">The host machine IP address</param>
        /// <returns>1 if successful, 0 if log level doesn't satisfy the minimum level, -1 on failure (e.g., if connection is broken).</returns>
        public int Log(LogLevel severity, LogAction action, DomainId applicationID,
                       string className, string methodName, string message, string groupID, string sourceIP, string hostIP)
        {
            // The caller supplies both addresses, so no IP lookup is done and this overload never
            // returns -1 for address failure.
            LogEntry logEntry = new LogEntry();
            logEntry.ApplicationId = applicationID;
            logEntry.ClassName = className;
            logEntry.MethodName = methodName;
            logEntry.ClientMachine = sourceIP;
            logEntry.HostMachine = hostIP;
            logEntry.LogMessage = message;
            logEntry.GroupId = groupID;
            logEntry.UserId = CurrentConnection.HasAuthenticated ? CurrentConnection.UserId : null;
            logEntry.ThreadId = Thread.CurrentThread.ManagedThreadId;

            return Log(severity, action, logEntry);
        }

        /// <summary>
        /// Logs a message to back-end ILog table and to the File system specified as being used for logging
        /// </summary>
        /// <param name="logEntry">a LogEntry to log</param>
        /// <returns>1 if successful, 0 if log level doesn't satisfy the minimum level, -1 on failure (e.g., if connection is broken).</returns>
        public int Log(LogEntry logEntry)
        {
            bool logToFile;
            // Takes a snapshot under the lock. The value is written only during initialization,
            // but the read stays consistent with that write.
            lock (m_staticLock)
            {
                logToFile = m_logToFile;
            }

            // The file is written before the server call and whatever it returns, so a local
            // record exists even when the server rejects or ignores the entry.
            if (logToFile)
                LogToClient(logEntry);

            // Create transport object using api core builder
            LogEntryBuilder builder = new LogEntryBuilder();
            // The transport object is built from the entry after any file write. For the
            // severity/action overload below, that means Level and Action have already been
            // stamped onto it.
            LogEntryData logData = builder.BuildTransportObject(logEntry);

            int retVal = Log(logData);
            return retVal;
        }

        /// <summary>
        /// Logs a message to back-end ILog table and to the File system specified as being used for logging
        /// </summary>
        /// <param name="severity">The severity of the log message</param>
        /// <param name="action">The action performed by the user. 
        /// Check the file InterActionAPIConstants for values</param>
        /// <param name="logEntry">a LogEntry to log</param>
        /// <returns>1 if successful, 0 if log level doesn't satisfy the minimum level, -1 on failure (e.g., if connection is broken).</returns>
        public int Log(LogLevel severity, LogAction action, LogEntry logEntry)
        {
            bool logToFile;
            lock (m_staticLock)
            {
                logToFile = m_logToFile;
            }
            
            if (logToFile)
                LogToClient(severity, action, logEntry);

            // Create transport object using api core builder
            LogEntryBuilder builder = new LogEntryBuilder();
            LogEntryData logData = builder.BuildTransportObject(logEntry);

            // Severity and action are passed alongside the data because the server-side filter
            // below checks the severity given here, not the Level field on the data.
            int retVal = Log(severity, action, logData);
            return retVal;
        }

        /// <summary>
        /// Writes log entry to the Client(File) only
        /// </summary>
        /// <param name="severity">The severity of the log message</param>
        /// <param name="action">The action performed by the user. 
        /// Check the file InterActionAPIConstants for values</param>
        /// <param name="logEntry">a LogEntry to log</param>
        public void LogToClient(LogLevel severity, LogAction action, LogEntry logEntry)
        {
            // Assign settings
            logEntry.Level = severity;
            // This mutates the caller's LogEntry, so the same object keeps this level and action
            // after the call.
            logEntry.Action = action; 

            // Write to client file
            m_textFileWriter.WriteLogEntry(logEntry);
        }

        /// <summary>
        /// Writes log entry to the Client(File) only
        /// </summary>
        /// <param name="logEntry">a LogEntry to log</param>
        public void LogToClient(LogEntry logEntry)
        {
            // Write to client file
            m_textFileWriter.WriteLogEntry(logEntry);
        }

        /// <summary>
        /// Logs a message to back-end ILog table and to the File system specified as being used for logging
        /// </summary>
        /// <param name="logEntry">a LogEntryData to log</param>
        /// <returns>1 if successful, 0 if log level doesn't satisfy the minimum level, -1 on failure (e.g., if connection is broken).</returns>
        protected int Log(LogEntryData logEntry)
        {
            //check to see if authenticated
            if (!CurrentConnection.HasAuthenticated)
                return -1;

            // The entry goes to the server only if at least one server log configuration matches
            // its application id, level and client address. With no match the call still returns
            // 1, and it never returns 0 despite the documented contract.
            if (IsLoggingEnabledByConfig(logEntry))
            {
                try
                {
                    // A new proxy is created for each entry; none is reused across calls.
                    SystemProxy systemApiProxy = new SystemProxy(Connection.RESTAPIUrl);

                    LogResponse response = systemApiProxy.Log(CurrentConnection, logEntry);

                    // Check for any system warning
                    CheckForSystemWarnings(response);
                }
                catch (FaultException e)
                {
                    // Transport faults are handed to HandleException and then rethrown, so they
                    // reach the caller. Every other exception is swallowed and reported as -1.
                    HandleException(e);
                    throw;
                }
                catch (SocketException e)
                {
                    HandleException(e);
                    throw;
                }
                catch (CommunicationException e)
                {
                    HandleException(e);
                    throw;
                }
                catch (Exception)
                {
                    return -1;
                }
            }
            return 1;
        }

        /// <summary>
        /// Logs a message to back-end ILog table and to the File system specified as being used for logging
        /// </summary>
        /// <param name="severity">The severity of the log message</param>
        /// <param name="action">The action performed by the user. 
        /// Check the file InterActionAPIConstants for values</param>
        /// <param name="logEntry">a LogEntryData to log</param>
        /// <returns>1 if successful, 0 if log level doesn't satisfy the minimum level, -1 on failure (e.g., if connection is broken).</returns>
        protected int Log(LogLevel severity, LogAction action, LogEntryData logEntry)
        {
            //check to see if authenticated
            if (!CurrentConnection.HasAuthenticated)
                return -1;

            // The filter uses the severity argument, so data whose Level is unset or unparsable
            // can still be matched.
            if (IsLoggingEnabledByConfig(severity, logEntry))
            {
                try
                {
                    SystemProxy systemApiProxy = new SystemProxy(Connection.RESTAPIUrl);

                    // Action and Level are stamped after filtering and before sending, so the
                    // server receives the severity this call was made with.
                    logEntry.Action = action.ToString();
                    logEntry.Level = severity.ToString();
                    LogResponse response = systemApiProxy.Log(CurrentConnection, logEntry);

                    // Check for any system warning
                    CheckForSystemWarnings(response);
                }
                catch (FaultException e)
                {
                    HandleException(e);
                    throw;
                }
                catch (SocketException e)
                {
                    HandleException(e);
                    throw;
                }
                catch (CommunicationException e)
                {
                    HandleException(e);
                    throw;
                }
                catch (Exception)
                {
                    return -1;
                }
            }
            return 1;
        }

        /// <summary>
        /// Determines whether logging should be done to backend based on the configuration in client server
        /// </summary>
        /// <param name="logEntry">a LogEntryData to log</param>
        /// <returns>true if log AppId, log Level and user IP are same as client config</returns>
        private bool IsLoggingEnabledByConfig(LogEntryData logEntry)
        {
            // int.Parse throws on a non-numeric ApplicationId, and the level parse throws on an
            // unknown Level. Both run before the try block in Log, so they reach the caller
            // instead of becoming -1.
            var matchingConfigurations = FindLogConfigurations((int?)int.Parse(logEntry.ApplicationId), (LogLevel?)ExtensibleEnum<LogLevel>.Parse(logEntry.Level), logEntry.ClientMachine);
            return matchingConfigurations != null && matchingConfigurations.Count > 0;
        }

        /// <summary>
        /// Determines whether logging should be done to backend based on the configuration in client server
        /// </summary>
        /// <param name="severity">The severity of the log message</param>
        /// <param name="logEntry">a LogEntryData to log</param>
        /// <returns>true if log AppId, log Level and user IP are same as client config</returns>
        private bool IsLoggingEnabledByConfig(LogLevel severity, LogEntryData logEntry)
        {
            // Only ApplicationId is parsed here. The severity comes from the argument.
            var matchingConfigurations = FindLogConfigurations((int?)int.Parse(logEntry.ApplicationId), (LogLevel?)severity, logEntry.ClientMachine);
            return matchingConfigurations != null && matchingConfigurations.Count > 0;
        }

        #region LogException Methods

        /// <summary>
        /// Logs an exception log to back-end ILog table and to the File system specified as being used for logging
        /// </summary>
        /// <param name="action">The action performed by the user. 
        /// Check the file InterActionAPIConstants for values</param>
        /// <param name="applicationID">The application ID</param>
        /// <param name="className">name of the class from which this log message is being invoked</param>
        /// <param name="methodName">name of the method from which this log message is being invoked</param>
        /// <param name="message">The log message</param>
        /// <param name="ex">an exception object to be logged</param>
        /// <param name="groupID">An identifier from the calling application to use for logically grouping log entries</param>
        /// <returns>1 if successful, 0 if log level doesn't satisfy the minimum level, -1 on failure (e.g., if connection is broken).</returns>
        public int LogException(LogAction action, DomainId applicationID,
                                string className, string methodName, string message, Exception ex, string groupID)
        {
            // Determine whether logging is disabled due to client-side errors only
            bool isLoggingFailed = false;
            string ipAddress = RetrieveClientIpAddress(out isLoggingFailed);

            if (isLoggingFailed)
                return -1; // we can't log anything!

            LogEntry logEntry = new LogEntry();
            logEntry.ApplicationId = applicationID;
            logEntry.ClassName = className;
            logEntry.MethodName = methodName;
            logEntry.LogMessage = message;
            // ex must not be null; its StackTrace is read directly. StackTrace is null for an
            // exception that was never thrown.
            logEntry.StackTrace = ex.StackTrace;
            logEntry.ClientMachine = ipAddress;
            logEntry.GroupId = groupID;
            logEntry.UserId = CurrentConnection.HasAuthenticated ? CurrentConnection.UserId : null;
            logEntry.ThreadId = Thread.CurrentThread.ManagedThreadId;

            return LogException(action, logEntry);
        }

        /// <summary>
        /// Logs an exception log to back-end ILog table and to the File system specified as being used for logging
        /// </summary>
        /// <param name="action">The action performed by the user. 
        /// Check the file InterActionAPIConstants for values</param>
        /// <param name="applicationID">The application ID</param>
        /// <param name="className">name of the class from which this log message is being invoked</param>
        /// <param name="methodName">name of the method from which this log message is being invoked</param>
        /// <param name="message">The log message</param>
        /// <param name="ex">an exception object to be logged</param>
        /// <param name="groupID">An identifier from the calling application to use for logically grouping log entries</param>
        /// <param name="sourceIP">The client machine source IP address</param>
        /// <param name="hostIP">The host machine IP address</param>
        /// <returns>1 if successful, 0 if log level doesn't satisfy the minimum level, -1 on failure (e.g., if connection is broken).</returns>
        public int LogException(LogAction action, DomainId applicationID,
                                string className, string methodName, string message, Exception ex, string groupID, string sourceIP, string hostIP)
        {
            LogEntry logEntry = new LogEntry();
            logEntry.ApplicationId = applicationID;
            logEntry.ClassName = className;
            logEntry.MethodName = methodName;
            logEntry.ClientMachine = sourceIP;
            logEntry.HostMachine = hostIP;
            logEntry.LogMessage = message;
            logEntry.StackTrace = ex.StackTrace;
            logEntry.GroupId = groupID;
            logEntry.UserId = CurrentConnection.HasAuthenticated ? CurrentConnection.UserId : null;
            logEntry.ThreadId = Thread.CurrentThread.ManagedThreadId;

            return LogException(action, logEntry);
        }

        /// <summary>
        /// Logs an exception log to back-end ILog table and to the File system specified as being used for logging
        /// </summary>
        /// <param name="action">The action performed by the user. 
        /// Check the file InterActionAPIConstants for values</param>
        /// <param name="logEntry">a LogEntry to log</param>
        /// <returns>1 if successful, 0 if log level doesn't satisfy the minimum level, -1 on failure (e.g., if connection is broken).</returns>
        public int LogException(LogAction action, LogEntry logEntry)
        {
            // Exceptions are always logged at Error level, whatever the entry's own Level holds.
            return Log(LogLevel.Error, action, logEntry);
        }

        /// <summary>
        /// Logs an exception log to back-end ILog table and to the File system specified as being used for logging
        /// </summary>
        /// <param name="logEntry">a LogEntry to log</param>
        /// <returns>1 if successful, 0 if log level doesn't satisfy the minimum level, -1 on failure (e.g., if connection is broken).</returns>
        public int LogException(LogEntry logEntry)
        {
            // Unlike the overload above, this forces no Error level. The entry is sent with
            // whatever Level it already carries.
            return Log(logEntry);
        }

        #endregion

        /// <summary>
        /// Refreshes the log configuration values.
        /// </summary>
        internal void RefreshLogConfigurationValues()
        {
            // Asks the server to reload its log configuration. The client-side configuration cache
            // is not cleared here.
            try 
            {
                SystemProxy systemProxy = new SystemProxy(Connection.RESTAPIUrl);

                systemProxy.RefreshLogConfigValues();
            }
            /*already logged so just rethrow*/
            catch (FaultException e)
            {
                HandleException(e);
                throw;
            }
            catch (SocketException e)
            {
                HandleException(e);
                throw;
            }
            catch (CommunicationException e)
            {
                HandleException(e);
                throw;
            }
            // Client side errors need not be sent to back-end ILog table. TextFileWriter will get the job done. 
            catch (Exception)  
            {
                // Non-transport failures are dropped silently; the caller cannot tell that the
                // refresh failed.
                return;
            }
        }
        /// <summary>
        /// Deletes old logfiles from the configured log path
        /// </summary>
        public void DeleteOldLogFiles()
        {
            // An empty path is not rejected here, only a null one.
            if (m_logPath == null)
                throw new DotNetAPIException(ErrorCode.DotNetMissingLogPathValue);

            // A separate writer is used only to list files. It uses the same prefix as the shared
            // writer, so only this client's log files are matched.
            TextFileTraceLogWriter logWriter = new TextFileTraceLogWriter(m_logPath, m_logPrefix);

            TimeSpan timeSpan = new TimeSpan(m_daysToKeepLog, 0, 0, 0);
            // The cutoff is local time minus the retention period, marked as unspecified kind. For
            // example, at 10:00 on a given day the cutoff is 10:00 seven days earlier.
            GlobalDateTime gblDateTime = GlobalDateTime.CreateUnspecifiedDateTime(DateTime.Now - timeSpan);
            IList<string> filesToDelete = logWriter.GetOldLogFiles(gblDateTime);

            if (filesToDelete.Count > 0)
            {
                bool oneOrMoreExceptions = false;
                Exception firstException = null;

                // Every file is attempted even after a failure. One exception is then thrown at
                // the end, and the first captured error is not attached to it.
                foreach (string file in filesToDelete)
                {
                    try
                    {
                        File.Delete(file);
                    }
                    catch (Exception e)
                    {
                        if (firstException == null)
                            firstException = e;
                        oneOrMoreExceptions = true;
                    }
                }

                if (oneOrMoreExceptions)
                    throw new DotNetAPIException(ErrorCode.DotNetSomeLogFilesCouldNotBeDeleted);
            }
        }

        /// <summary>
        /// Find all Log configurations based on passed parameters.
        /// </summary>
        /// <param name="ApplicationId">The unique ApplicationId to find Log configration for that Application.</param>
        /// <param name="Priority">The unique Priority to find Log configration priority.</param>
        /// <param name="IpAddress">The unique IpAddress to find Log configration for that IpAddress.</param> 
        /// <returns>list of log configurations matching the search criteria</returns>
        public IList<LogConfiguration> FindLogConfigurations(int? ApplicationId, LogLevel? Priority, string IpAddress)
        {
            LogConfigurationSearchCriteria searchCriteria = new LogConfigurationSearchCriteria();

            // A null argument or an empty address leaves that criterion unset, which widens the
            // search.
            if (ApplicationId != null)
                searchCriteria.ApplicationId = (DomainId)ApplicationId.Value;
            if (Priority != null)
                searchCriteria.Priority = Priority;
            if (!String.IsNullOrEmpty(IpAddress))
                searchCriteria.IpAddress = IpAddress;

            return FindLogConfigurations(searchCriteria);
        }

        /// <summary>
        /// Find all Log configurations based on search criteria.
        /// </summary>
        /// <param name="searchCriteria">valid search criteria to find log configurations.</param>
        /// <returns>list of log configurations matching the search criteria</returns>
        public IList<LogConfiguration> FindLogConfigurations(LogConfigurationSearchCriteria searchCriteria)
        {
            IList<LogConfiguration> matchingConfigurations;
            // Simple queries go through the shared cache, which calls FindLogConfigurationsServer
            // on the connection's own Logger when it needs to load. Other queries hit the server
            // every time.
            if (searchCriteria.IsSimpleQuery())
            {
                // Invoke the GetCachedLogConfigEntries api of Transport Proxy and cache the results
                matchingConfigurations = CacheFactory.GetLogConfigurationCache().FindDomainObjects(searchCriteria, CurrentConnection, CurrentConnection.Logger.FindLogConfigurationsServer);
            }
            else
            {
                matchingConfigurations = FindLogConfigurationsServer(searchCriteria);
            }
            return matchingConfigurations;
        }

        /// <summary>
        /// Find all Log configurations based on search criteria.
        /// Calls the find log config method of the service api.
        /// </summary>
        /// <param name="searchCriteria">valid search criteria to find log configurations.</param>
        /// <returns>list of log configurations matching the search criteria</returns>
        internal List<LogConfiguration> FindLogConfigurationsServer(LogConfigurationSearchCriteria searchCriteria)
        {
            List<LogConfiguration> configurationEntries = new List<LogConfiguration>();

            try
            {
                // Invoke the find log config api of Services API Proxy
                UnauthenticatedProxy logProxy = new UnauthenticatedProxy(Connection.RESTAPIUrl);
                FindLogConfigurationResponse response = logProxy.FindLogConfiguration(CurrentConnection,searchCriteria.BuildTransportQueryFields());

                // Check for any system warning
                CheckForSystemWarnings(response);

                if (response.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(this.GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                    // This throw is caught by the general handler below and becomes an empty list.
                    // A server error therefore looks the same as "no matching configuration", and
                    // server logging is skipped.
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                LogConfigurationBuilder builder = CurrentConnection.BuilderFactory.GetLogConfigurationBuilder();

                if (response.LogConfigEntries != null)
                    response.LogConfigEntries.ForEach(configData => configurationEntries.Add(builder.BuildDomainObject(configData)));

            }
            // Exceptions which are already logged
            catch (FaultException e)
            {
                HandleException(e);
                throw;
            }
            catch (SocketException e)
            {
                HandleException(e);
                throw;
            }
            catch (CommunicationException e)
            {
                HandleException(e);
                throw;
            }
            // Client side errors need not be sent to back-end ILog table. TextFileWriter will get the job done. 
            catch (Exception)
            {
                // Entries built before the failure are returned, so the list can be partial.
                return configurationEntries;
            }

            return configurationEntries;
        }
    }
}
