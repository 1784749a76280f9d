// Stands in for the core's log configuration search model (ZalsaRen.InterAction.API.Core.Models), built
// from the 008 search criteria.
using System;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.Core.Models
{
    public class LogConfigurationSearchCriteriaModel
    {
        public LogConfigurationSearchCriteriaModel(LogConfigurationSearchCriteriaData data)
        {
            Id = string.IsNullOrEmpty(data.Id) ? null : DomainId.Parse(data.Id);
            ApplicationId = data.ApplicationId.HasValue ? new DomainId(data.ApplicationId.Value) : null;
            LevelLessThanOrEqualTo = string.IsNullOrEmpty(data.LevelLessThanOrEqualTo) ? (LogLevel?)null : (LogLevel)Enum.Parse(typeof(LogLevel), data.LevelLessThanOrEqualTo, true);
            IpAddress = string.IsNullOrEmpty(data.IpAddress) ? null : data.IpAddress;
        }

        public DomainId Id { get; }
        public DomainId ApplicationId { get; }
        public LogLevel? LevelLessThanOrEqualTo { get; }
        public string IpAddress { get; }
    }
}
