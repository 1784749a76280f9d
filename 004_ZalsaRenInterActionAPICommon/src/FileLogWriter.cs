using Interface.Foundation.Common;
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace ZalsaRen.InterAction.API.Common
{
    /// <summary>
    /// Abstract base class for a text file log writer.
    /// </summary>
    public abstract class FileLogWriter : IAPILogWriter
    {
        #region IInterActionLogWriter Members

        /// <summary>
        /// Log and entry to a text file.
        /// </summary>
        /// <param name="logEntry">LogEntry to log to a file.</param>
        public virtual void WriteLogEntry(ILogEntry logEntry)
        {
            // Formatting and file errors are reported to the event log instead of being propagated
            // to the caller.
            try
            {
                string formattedLogRecord = FormatLogRecord(logEntry);
                AttemptToWrite(FileName, formattedLogRecord, true);
            }
            catch (Exception ex)
            {
                // Two event entries are written: a generic notice first, then the actual
                // exception.
                WriteExceptionToEventLog(logEntry, new Exception("Unable to write API log to file"));
                WriteExceptionToEventLog(logEntry, ex);
            }

        }

        /// <summary>
        /// Write to the event log.
        /// </summary>
        /// <param name="logEntry">The log entry we were trying to write when we got this exception.</param>
        /// <param name="ex">The exception that occurred when trying to write the log entry.</param>
        public static void WriteExceptionToEventLog(ILogEntry logEntry, Exception ex)
        {
            string logSource = "Application";
            // These source calls are guarded here, so exceptions from them do not reach the
            // caller. Creating a source usually needs administrative rights.
            try
            {
                if (!EventLog.SourceExists(EventLogSource))
                {
                    EventLog.CreateEventSource(EventLogSource, logSource);
                }
            }
            catch
            {
                // Nothing to do - source check or creation failed (likely need security.)
            }

            StringBuilder eventMessageText = new StringBuilder();
            eventMessageText.Append("Exception while logging: [");
            eventMessageText.Append(logEntry.ToString());
            eventMessageText.Append("]\r\n\r\nExceptionDetails: Type=");
            eventMessageText.Append(ex.GetType());
            eventMessageText.Append(", Message=");
            eventMessageText.Append(ex.Message);

            WriteMessageToEventVwr(eventMessageText.ToString());
        }

        /// <summary>
        /// Write to the event log.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="ex">The exception that occurred when trying to write the log entry.</param>
        public static void WriteExceptionToEventLog(string message, Exception ex)
        {
            string logSource = "Application";
            try
            {
                if (!EventLog.SourceExists(EventLogSource))
                {
                    EventLog.CreateEventSource(EventLogSource, logSource);
                }
            }
            catch
            {
                // Nothing to do - source check or creation failed (likely need security.)
            }

            StringBuilder eventMessageText = new StringBuilder();
            eventMessageText.Append("Exception while logging: [");
            eventMessageText.Append(message);
            eventMessageText.Append("]\r\n\r\nExceptionDetails: Type=");
            eventMessageText.Append(ex.GetType());
            eventMessageText.Append(", Message=");
            eventMessageText.Append(ex.Message);

            WriteMessageToEventVwr(eventMessageText.ToString());
        }

        private static void WriteMessageToEventVwr(string message)
        {
            // Good chance if we write to the event log we'll just get an exception, so
            // ignore this issue to keep the flow moving.
            try
            {
                // Written at Warning level under the API's own source name.
                EventLog.WriteEntry(EventLogSource, message, EventLogEntryType.Warning);
            }
            catch
            {
                // Nothing to do - write failed (likely need security.)
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Generate a new log file name.
        /// </summary>
        /// <param name="folderPath">Path to the folder to contain the log file.</param>
        /// <param name="datetime">The date portion of the file name.</param>
        /// <param name="fileNumber">The file number of the portion of the file name</param>
        /// <param name="prefix">The prefix of the file name</param>
        /// <param name="suffix">The suffix (extension) of the file name</param>
        /// <returns>File Name</returns>
        protected string GenerateLogFileName(string folderPath, DateTime datetime, int fileNumber, string prefix, string suffix)
        {
            // Prefix and suffix are required, so the prefix branch and the dash below always run.
            if (String.IsNullOrEmpty(prefix))
                throw new ApplicationException("Internal error in TraceFileWriter.GenerateLogFileName: prefix is empty");

            if (String.IsNullOrEmpty(suffix))
                throw new ApplicationException("Internal error in TraceFileWriter.GenerateLogFileName: suffix is empty");

            StringBuilder sb = new StringBuilder();
            if (!String.IsNullOrEmpty(prefix))
            {
                sb.Append(prefix);
            }
            // For example, prefix "Api", file number 3 and suffix ".log" give
            // "Api-<yyyy-MM-dd>-3.log".
            string dateString = datetime.ToString("yyyy-MM-dd");
            if (sb.Length > 0)
            {
                sb.Append("-");
            }
            sb.Append(dateString);
            sb.Append("-");
            sb.Append(fileNumber);
            sb.Append(suffix);

            string fileName = sb.ToString();
            sb = new StringBuilder();

            sb.Append(folderPath);
            // A separator is added only when the folder path lacks one. An empty folderPath throws
            // here.
            if (folderPath[folderPath.Length - 1] != Path.DirectorySeparatorChar)
            {
                sb.Append(Path.DirectorySeparatorChar);
            }

            sb.Append(fileName);
            string fullName = sb.ToString();
            return fullName;
        }

        /// <summary>
        /// Format a log entry as a string.
        /// </summary>
        /// <param name="logEntry">Log entry to format.</param>
        /// <returns>Formatted string.</returns>
        protected string CreateFormattedStringForTextLog(ILogEntry logEntry)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("CreateDate=");
            // With no timestamp, the local current time is used, marked as unspecified.
            if (logEntry.CreateDateTime == null)
            {
                GlobalDateTime dt = GlobalDateTime.CreateUnspecifiedDateTime(DateTime.Now);
                sb.Append(dt.ToString());
            }
            else
            {
                // Current callers should always set the timestamp.
                sb.Append(logEntry.CreateDateTimeString);
            }
            sb.Append(", AppId=");
            sb.Append(logEntry.ApplicationId.ToString());

            sb.Append(", Level=");
            sb.Append(logEntry.Level.ToString());

            // Optional fields are left out when unset, so field positions differ between records.
            if (!String.IsNullOrEmpty(logEntry.Category))
            {
                sb.Append(", Category=");
                sb.Append(logEntry.Category.ToString());
            }

            sb.Append(", Action=");
            sb.Append(logEntry.Action.ToString());

            if (logEntry.GroupId != null)
            {
                sb.Append(", GroupId=");
                sb.Append(logEntry.GroupId);
            }

            if (logEntry.ClassName != null)
            {
                sb.Append(", ClassName=");
                sb.Append(logEntry.ClassName);
            }

            if (logEntry.MethodName != null)
            {
                sb.Append(", MethodName=");
                sb.Append(logEntry.MethodName);
            }

            if (logEntry.LogMessage != null)
            {
                sb.Append(", Detail=[");
                sb.Append(logEntry.LogMessage);
                sb.Append("]");
            }

            if (logEntry.UserId != null)
            {
                sb.Append(", UserId=");
                sb.Append(logEntry.UserId);
            }

            return sb.ToString();
        }

        #endregion

        #region Protected Members

        /// <summary>
        /// Prefix used to describe the log file name.
        /// </summary>
        protected abstract string FileName { get; }

        /// <summary>
        /// Format the LogEntry into a string to the log file.
        /// </summary>
        /// <param name="record">LogEntry to format.</param>
        /// <returns>Formatted log record.</returns>
        protected abstract string FormatLogRecord(ILogEntry record);

        /// <summary>
        /// Rollover the log file to a new log file. This is typically done
        /// in response to a full log file or an exception generated by a
        /// full log file.
        /// </summary>
        protected abstract void RolloverLog();

        /// <summary>
        /// Maximum number of records to allow in a file prior to rolling
        /// over to a new log file.
        /// </summary>
        protected static readonly int MaximumRecordsInLogFile = 10000;

        /// <summary>
        /// Event log source name.
        /// </summary>
        protected const string EventLogSource = "ZalsaRen InterAction API Server";

        private void AttemptToWrite(string fileName, string strToWrite, Boolean bAllowRollover)
        {
            try
            {
                // Opened in append mode and closed after each entry, so no file handle is held
                // between writes.
                using (StreamWriter sw = new StreamWriter(fileName, true))
                {
                    sw.WriteLine(strToWrite);
                    sw.Flush();
                }
            }
            catch (IOException)
            {
                // Only one rollover happens per write. The retry passes false, so a second
                // IOException goes to WriteLogEntry's catch.
                if (bAllowRollover)
                {
                    RolloverLog();
                    // FileName is read again after RolloverLog, so the retry uses whatever name
                    // the subclass switched to.
                    AttemptToWrite(FileName, strToWrite, false);
                }
                else
                {
                    throw;
                }
            }
        }

        #endregion
    }
}
