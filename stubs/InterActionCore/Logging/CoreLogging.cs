// Stands in for the core's logging (ZalsaRen.InterAction.API.Core.Logging): log entries go to the 004
// text-file log writer in the LogPath folder of InterActionCore.data.
using System;
using System.IO;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Data;

namespace ZalsaRen.InterAction.API.Core.Logging
{
    public class LogEntryModel : ILogEntry
    {
        public DomainId ApplicationId { get; set; }
        public LogLevel Level { get; set; }
        public string Category { get; set; }
        public LogAction Action { get; set; }
        public string GroupId { get; set; }
        public string ClassName { get; set; }
        public string MethodName { get; set; }
        public string ClientMachine { get; set; }
        public string HostMachine { get; set; }
        public string LogMessage { get; set; }
        public string StackTrace { get; set; }
        public DomainId UserId { get; set; }
        public int ThreadId { get; set; }
        public DateTime? CreateDateTime { get; set; }
        public string CreateDateTimeString => CreateDateTime.HasValue ? CreateDateTime.Value.ToString("o") : string.Empty;

        public override string ToString()
        {
            return string.Join("\t", CreateDateTime, Level, Category, ClassName, MethodName, GroupId, LogMessage, StackTrace);
        }
    }

    public class IALog
    {
        private static readonly object m_Lock = new object();
        private static TextFileTraceLogWriter m_Writer;

        public void Log(LogEntryModel entry)
        {
            entry.CreateDateTime = entry.CreateDateTime ?? DateTime.Now;
            lock (m_Lock)
            {
                if (m_Writer == null)
                {
                    string path = Path.Combine(CoreDataStore.Directory, CoreDataStore.GetSetting("Logging", "LogPath"));
                    Directory.CreateDirectory(path);
                    m_Writer = new TextFileTraceLogWriter(path);
                }
            }
            m_Writer.WriteLogEntry(entry);
        }
    }

    public class IALogShim : ILogShim
    {
        public void LogError(string className, string methodName, string message)
        {
            Logger.LogMessage(new LogEntryModel { Level = LogLevel.Error, ClassName = className, MethodName = methodName, LogMessage = message });
        }
    }

    public static class Logger
    {
        public static void LogMessage(LogEntryModel entry)
        {
            new IALog().Log(entry);
        }

        public static void LogException(string name, string requestId, Exception ex)
        {
            LogMessage(new LogEntryModel { Level = LogLevel.Error, MethodName = name, GroupId = requestId, LogMessage = ex.Message, StackTrace = ex.ToString() });
        }

        /// <summary>True for the codes listed under ExcludedErrorCodes in InterActionCore.data.</summary>
        public static bool ShouldExcludeErrorForNotification(CoreRequest request, int errorCode)
        {
            string codes = CoreDataStore.GetSetting("Logging", "ExcludedErrorCodes") ?? string.Empty;
            return codes.Split(',').Any(code => code.Trim() == errorCode.ToString());
        }
    }
}
