// Stands in for the core's logging (ZalsaRen.InterAction.API.Core.Logging): entries go to the 004
// text-file log writer in the LogPath folder of InterActionCore.data and to an in-memory list that plays
// the database log (archive, purge); request and response tracing follows the log configuration.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Interface.Foundation.Common;
using log4net.Core;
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
            return string.Join("\t", CreateDateTimeString, Level, Category, ClassName, MethodName, GroupId, LogMessage, StackTrace);
        }
    }

    public class IALog
    {
        private static readonly object m_Lock = new object();
        private static readonly List<LogEntryModel> m_DatabaseLog = new List<LogEntryModel>();
        private static TextFileTraceLogWriter m_Writer;

        public static string LogPath => Path.Combine(CoreDataStore.Directory, CoreDataStore.GetSetting("Logging", "LogPath"));

        public void Log(LogEntryModel entry)
        {
            entry.CreateDateTime = entry.CreateDateTime ?? DateTime.Now;
            lock (m_Lock)
            {
                if (m_Writer == null)
                {
                    Directory.CreateDirectory(LogPath);
                    m_Writer = new TextFileTraceLogWriter(LogPath);
                }
                m_DatabaseLog.Add(entry);
            }
            m_Writer.WriteLogEntry(entry);
        }

        public static void AddMessage(LogLevel level, CoreRequest request, string className, string methodName, string message)
        {
            new IALog().Log(new LogEntryModel
            {
                Level = level,
                ApplicationId = InterActionConstants.ApplicationId.RESTAPI,
                GroupId = request?.RequestId,
                UserId = request?.Session?.UserIDAsDomainId,
                ClassName = className,
                MethodName = methodName,
                LogMessage = message
            });
        }

        public static void AddInformationMessage(CoreRequest request, string className, string methodName, string message)
        {
            AddMessage(LogLevel.Information, request, className, methodName, message);
        }

        public static void WriteExceptionToEventLog(LogEntryModel entry, Exception ex)
        {
            FileLogWriter.WriteExceptionToEventLog(entry, ex);
        }

        /// <summary>Writes the database log entries of the period to a file in the given folder.</summary>
        public void ArchiveDatabaseLog(CoreRequest request, GlobalDateTime from, GlobalDateTime to, string filePath, string filePrefix)
        {
            List<LogEntryModel> entries;
            lock (m_Lock)
            {
                entries = m_DatabaseLog.Where(e => e.CreateDateTime >= from.DateTime && e.CreateDateTime <= to.DateTime).ToList();
            }
            string file = Path.Combine(filePath, (filePrefix ?? "IA_LogArchive") + DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt");
            File.WriteAllLines(file, entries.Select(e => e.ToString()));
        }

        public void PurgeDatabaseLog(CoreRequest request, GlobalDateTime before)
        {
            lock (m_Lock)
            {
                m_DatabaseLog.RemoveAll(e => e.CreateDateTime < before.DateTime);
            }
        }

        public void DeleteLogFiles(CoreRequest request, GlobalDateTime before)
        {
            if (!Directory.Exists(LogPath))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(LogPath).Where(f => File.GetLastWriteTime(f) < before.DateTime))
            {
                File.Delete(file);
            }
        }

        public void RefreshConfigCache()
        {
            LogConfigurationDirector.Instance.Refresh();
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

        public static void LogMessage(Level level, string message)
        {
            LogLevel logLevel = level >= Level.Error ? LogLevel.Error : level >= Level.Warn ? LogLevel.Warning : level >= Level.Info ? LogLevel.Information : LogLevel.Debug;
            LogMessage(new LogEntryModel { Level = logLevel, ApplicationId = InterActionConstants.ApplicationId.RESTAPI, LogMessage = message });
        }

        public static void LogException(string name, string requestId, Exception ex)
        {
            LogMessage(new LogEntryModel { Level = LogLevel.Error, ApplicationId = InterActionConstants.ApplicationId.RESTAPI, MethodName = name, GroupId = requestId, LogMessage = ex.Message, StackTrace = ex.ToString() });
        }

        public static bool IsLogConfigExists(DomainId applicationId, string ipAddress, LogLevel level)
        {
            return LogConfigurationDirector.Instance.IsConfigured(applicationId, ipAddress, level);
        }

        public static void LogRequest(string name, string requestId)
        {
            Trace(name, requestId, "Request", null, null);
        }

        public static void LogRequest(string name, string requestId, object request)
        {
            Trace(name, requestId, "Request " + request, null, null);
        }

        public static void LogRequest(string name, string requestId, object[] arguments, string clientIpAddress, DomainId userId)
        {
            Trace(name, requestId, "Request " + string.Join(", ", arguments ?? new object[0]), clientIpAddress, userId);
        }

        public static void LogResponse(string name, string requestId, object response, string clientIpAddress, DomainId userId)
        {
            Trace(name, requestId, "Response " + response, clientIpAddress, userId);
        }

        /// <summary>The fault a service call leaves with; its code is the request id.</summary>
        public static FaultException CreateFaultException(string name, string requestId, Exception ex)
        {
            return new FaultException(new FaultReason(name + ": " + ex.Message), new FaultCode(requestId ?? string.Empty));
        }

        /// <summary>True for the codes listed under ExcludedErrorCodes in InterActionCore.data.</summary>
        public static bool ShouldExcludeErrorForNotification(CoreRequest request, int errorCode)
        {
            string codes = CoreDataStore.GetSetting("Logging", "ExcludedErrorCodes") ?? string.Empty;
            return codes.Split(',').Any(code => code.Trim() == errorCode.ToString());
        }

        private static void Trace(string name, string requestId, string message, string clientIpAddress, DomainId userId)
        {
            string hostAddress = LogConfigurationDirector.Instance.GetLoggingIPAddressForAPIServer();
            if (IsLogConfigExists(InterActionConstants.ApplicationId.RESTAPI, hostAddress, LogLevel.Trace))
            {
                LogMessage(new LogEntryModel { Level = LogLevel.Trace, ApplicationId = InterActionConstants.ApplicationId.RESTAPI, MethodName = name, GroupId = requestId, LogMessage = message, ClientMachine = clientIpAddress, HostMachine = hostAddress, UserId = userId });
            }
        }
    }
}
