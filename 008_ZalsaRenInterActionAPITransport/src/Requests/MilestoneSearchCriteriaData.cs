/*
 * Declares milestone search criteria on top of BaseRequest: an optional milestone id, a list of
 * project ids, and type and sub-type ids.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    [DataContract(Name = TransportConstants.MilestoneSearchCriteriaDataName, Namespace = TransportConstants.TransportNamespace)]
    public class MilestoneSearchCriteriaData : BaseRequest
    {
        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string Id { get; set; }

        /// <summary>
        /// A list, so one search can cover several projects. Left null, the filter is not set.
        /// </summary>
        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public List<string> ProjectIds { get; set; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string TypeId { get; set; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string SubTypeId { get; set; }
    }
}
