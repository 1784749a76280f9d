/*
 * Extends the shared return options for milestones with ten nullable switches. They cover regarded
 * projects and relationships, the assignee, associated contacts, the status, priority, type and
 * sub-type lookups, and the parent and child milestones. Each one may be left null, which keeps an
 * unset switch distinct from an explicit false. All members share one DataMember order, so
 * DataContractSerializer writes the inherited members first and then these alphabetically.
 */
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    [DataContract(Name = TransportConstants.MilestoneReturnOptionsDataName, Namespace = TransportConstants.TransportNamespace)]
    public class MilestoneReturnOptionsData : ReturnOptionsData
    {
        /// <summary>
        /// Regarded projects and regarded relationships are requested by separate switches.
        /// </summary>
        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? IncludeRegardedProjects { get; set; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? IncludeRegardedRelationships { get; set; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? IncludeAssignedTo { get; set; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? IncludeAssociatedContacts { get; set; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? IncludeMilestoneStatuses { get; set; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? IncludeMilestonePriorities { get; set; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? IncludeMilestoneTypes { get; set; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? IncludeMilestoneSubTypes { get; set; }

        /// <summary>
        /// IncludeParent and IncludeChildren are separate, so a caller can ask for one direction of
        /// the hierarchy without the other.
        /// </summary>
        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? IncludeParent { get; set; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? IncludeChildren { get; set; }
    }
}
