using System;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;


namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// Contains the ApplicationId, Version, and the Id of a VersionSpecificStartupOperationData that
    /// is the search criteria.
    /// </summary>
    [DataContract(Name = "VersionSpecificStartupOperationSearchCriteriaData", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class VersionSpecificStartupOperationSearchCriteriaData : TransportDataObject
    {
        /// <summary>
        /// All three are optional strings; Version is kept as text, so no version parsing or
        /// comparison happens in this contract.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string ApplicationId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Version { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }
    }
}
