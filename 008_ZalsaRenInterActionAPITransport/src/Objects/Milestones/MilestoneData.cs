/*
 * Carries one milestone with its lookups, links and audit fields to and from the API server; every
 * member is optional with Order 1, so the serializer writes them alphabetically and a missing one
 * deserializes as null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects.Milestones
{
    [DataContract(Namespace = Namespaces.API)]
    public class MilestoneData : TransportDataObject
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Name { get; set; }

        /// <summary>
        /// Dates travel as strings; nothing here parses or validates them, so the format is
        /// whatever the sender writes.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string DueDate { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string CompletionDate { get; set; }

        /// <summary>
        /// Gets or Sets the start date.
        /// </summary>        
        [DataMember(IsRequired = false, Order = 1)]
        public string StartDate { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string TargetValue { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Notes { get; set; }

        /// <summary>
        /// Type, sub-type, priority and status are plain string ids; the priority, status and
        /// sub-type records each carry a MilestoneTypeId of their own.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string TypeId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string SubTypeId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string PriorityId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string StatusId { get; set; }

        /// <summary>
        /// Lists are null, not empty, when the member is missing from the payload, so readers must
        /// check before iterating.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<string> RegardedProjectIds { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public List<MilestoneRelationshipInformationData> RegardedRelationships { get; set; }

        /// <summary>
        /// Parent and child ids are stored separately; the class does not check that they agree
        /// with each other.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string ParentMilestoneId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public List<string> ChildrenMilestoneIds { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string LastEditId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string LastEditDateTime { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string CreateId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string CreateDateTime { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public List<string> AssignedToIds { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public List<string> AssociatedContactIds { get; set; }

        /// <summary>
        /// Gets or Sets the list of Milestone Issues.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<MilestoneIssueData> Issues { get; set; }

        /// <summary>
        /// Gets or Sets the list of Milestone Objectives.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<MilestoneObjectiveData> Objectives { get; set; }

        /// <summary>
        /// A string naming the instruction the server should perform for this milestone in a
        /// request.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string UpdateAction { get; set; }


    }
}
