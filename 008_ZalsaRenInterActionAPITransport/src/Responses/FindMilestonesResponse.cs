/*
 * Returns a page of milestones along with lookup lists for projects, priorities, statuses, types,
 * subtypes, relationships, users and contacts, plus separate parent and child milestone lists.
 * Every member shares Order 1, so the serializer writes them alphabetically by name, and all are
 * optional, so absent lists stay null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Objects.Milestones;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Name = "FindMilestonesResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class FindMilestonesResponse : BaseResponse
    {
        [DataMember(Order = 1, IsRequired = false)]
        public List<MilestoneData> Milestones { get; set; }
        /// <summary>
        /// One of several side lists; none of them affect GetItemCount.
        /// </summary>
        [DataMember(Order = 1, IsRequired = false)]
        public List<ProjectData> MilestoneProjects { get; set; }
        [DataMember(Order = 1, IsRequired = false)]
        public List<MilestonePriorityData> MilestonePriorities { get; set; }
        [DataMember(Order = 1, IsRequired = false)]
        public List<MilestoneStatusData> MilestoneStatuses { get; set; }
        [DataMember(Order = 1, IsRequired = false)]
        public List<MilestoneTypeData> MilestoneTypes { get; set; }
        [DataMember(Order = 1, IsRequired = false)]
        public List<MilestoneSubTypeData> MilestoneSubTypes { get; set; }
        [DataMember(Order = 1, IsRequired = false)]
        public List<RelationshipData> MilestoneRelationships { get; set; }
        [DataMember(Order = 1, IsRequired = false)]
        public List<UserData> MilestoneUsers { get; set; }
        [DataMember(Order = 1, IsRequired = false)]
        public List<ContactData> MilestoneContacts { get; set; }
        /// <summary>
        /// Parents and Children use the same MilestoneData type as Milestones but are separate
        /// lists and are not counted.
        /// </summary>
        [DataMember(Order = 1, IsRequired = false)]
        public List<MilestoneData> Parents { get; set; }
        [DataMember(Order = 1, IsRequired = false)]
        public List<MilestoneData> Children { get; set; }
        /// <summary>
        /// False when the element is missing, the same as the last page.
        /// </summary>
        [DataMember(Order = 1, IsRequired = false)]
        public bool HasNextPage { get; set; }
        [DataMember(Order = 1, IsRequired = false)]
        public int? TotalCount { get; set; }

        public override int? GetItemCount()
        {
            // Counts only Milestones, so 10 milestones with 3 parents gives 10; null when
            // Milestones is absent.
            return Milestones?.Count;
        }
    }
}
