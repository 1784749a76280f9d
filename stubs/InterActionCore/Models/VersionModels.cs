// Stands in for the core's version-specific startup operation models (ZalsaRen.InterAction.API.Core.Models).
using System;
using Interface.Foundation.Common;
using Interface.Foundation.Common.VersionSpecificStartupOperations;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.Core.Models
{
    public class VersionSpecificStartupOperationModel : IVersionSpecificStartupOperation
    {
        public DomainId Id { get; set; }
        public DomainId ApplicationId { get; set; }
        public Version Version { get; set; }
        public int Operation { get; set; }
        public string OperationData1 { get; set; }
        public string OperationData2 { get; set; }
        public string OperationData3 { get; set; }
        public string OperationData4 { get; set; }
    }

    public class VersionSpecificStartupOperationSearchCriteriaModel
    {
        public VersionSpecificStartupOperationSearchCriteriaModel()
        {
        }

        public VersionSpecificStartupOperationSearchCriteriaModel(VersionSpecificStartupOperationSearchCriteriaData data)
        {
            Id = string.IsNullOrEmpty(data.Id) ? null : DomainId.Parse(data.Id);
            ApplicationId = string.IsNullOrEmpty(data.ApplicationId) ? null : DomainId.Parse(data.ApplicationId);
            Version = string.IsNullOrEmpty(data.Version) ? null : Version.Parse(data.Version);
        }

        public DomainId Id { get; set; }
        public DomainId ApplicationId { get; set; }
        public Version Version { get; set; }
    }
}
