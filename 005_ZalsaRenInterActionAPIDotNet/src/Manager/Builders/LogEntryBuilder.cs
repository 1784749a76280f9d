/*
 * Copies a LogEntry domain object into a LogEntryData transport object, one field at a time.
 */
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal class LogEntryBuilder : Builder, ILogEntryBuilder
    {
        #region ILogEntryBuilder Members

        public LogEntryData BuildTransportObject(LogEntry source)
        {
            LogEntryData destination = new LogEntryData();

            // A null ApplicationId leaves the transport field unset instead of calling ToString on
            // null.
            if (source.ApplicationId != null)
            {
                destination.ApplicationId = source.ApplicationId.ToString();
            }
            destination.ClassName = source.ClassName;
            destination.ClientMachine = source.ClientMachine;
            destination.GroupId = source.GroupId;
            destination.HostMachine = source.HostMachine;
            destination.LogMessage = source.LogMessage;
            destination.MethodName = source.MethodName;
            destination.StackTrace = source.StackTrace;
            destination.ThreadId = source.ThreadId;
            destination.Category = source.Category;
            // Action and Level are sent as the strings their ToString calls produce.
            destination.Action = source.Action.ToString();
            destination.Level = source.Level.ToString();
            return destination;
        }

        public LogEntry BuildDomainObject(LogEntryData data)
        {
            throw new System.NotImplementedException();
        }

        #endregion
    }
}
