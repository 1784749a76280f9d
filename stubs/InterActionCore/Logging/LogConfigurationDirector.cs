// Stands in for the core's LogConfigurationDirector: the log configuration entries (which application,
// from which machines, up to which level) from the [LogConfiguration] section of InterActionCore.data.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Data;

namespace ZalsaRen.InterAction.API.Core.Logging
{
    public class LogConfigurationDirector
    {
        private List<LogConfigurationModel> m_Entries;

        public static LogConfigurationDirector Instance { get; } = new LogConfigurationDirector();

        public class LogConfigurationModel
        {
            public DomainId Id { get; set; }
            public DomainId ApplicationId { get; set; }
            public string MachineIPMask { get; set; }
            public LogLevel Priority { get; set; }
            public DateTime? ExpirationDateTime { get; set; }
            public bool Editable { get; set; }

            public bool MatchesAddress(string ipAddress)
            {
                string[] mask = MachineIPMask.Split('.');
                string[] address = (ipAddress ?? string.Empty).Split('.');
                // no mask: any machine (as the API's own log configuration cache reads it)
                return string.IsNullOrEmpty(MachineIPMask) || MachineIPMask == "*" || (mask.Length == address.Length && mask.Zip(address, (m, a) => m == "*" || m == a).All(x => x));
            }
        }

        public List<LogConfigurationModel> FindLogConfigEntries(LogConfigurationSearchCriteriaModel criteria)
        {
            return Entries.Where(e => (criteria.Id == null || e.Id == criteria.Id)
                && (criteria.ApplicationId == null || e.ApplicationId == criteria.ApplicationId)
                && (criteria.LevelLessThanOrEqualTo == null || e.Priority <= criteria.LevelLessThanOrEqualTo)
                && (criteria.IpAddress == null || e.MatchesAddress(criteria.IpAddress))).ToList();
        }

        public bool IsConfigured(DomainId applicationId, string ipAddress, LogLevel level)
        {
            return Entries.Any(e => e.ApplicationId == applicationId && level <= e.Priority && e.MatchesAddress(ipAddress)
                && (e.ExpirationDateTime == null || e.ExpirationDateTime > DateTime.Now));
        }

        public string GetLoggingIPAddressForAPIServer()
        {
            return new NonLoopbackIPAddress().PrimaryIPAddress;
        }

        public void Refresh()
        {
            m_Entries = null;
        }

        private List<LogConfigurationModel> Entries
        {
            get
            {
                if (m_Entries == null)
                {
                    m_Entries = CoreDataStore.GetSection("LogConfiguration").Select(pair =>
                    {
                        string[] values = pair.Value.Split(',').Select(v => v.Trim()).ToArray();
                        return new LogConfigurationModel
                        {
                            Id = DomainId.Parse(pair.Key),
                            ApplicationId = DomainId.Parse(values[0]),
                            MachineIPMask = values[1],
                            Priority = (LogLevel)Enum.Parse(typeof(LogLevel), values[2]),
                            ExpirationDateTime = values[3].Length == 0 ? (DateTime?)null : DateTime.Parse(values[3], CultureInfo.InvariantCulture),
                            Editable = true
                        };
                    }).ToList();
                }
                return m_Entries;
            }
        }
    }
}
