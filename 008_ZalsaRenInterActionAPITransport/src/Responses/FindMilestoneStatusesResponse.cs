/*
 * Returns milestone statuses with an optional total for data contract serialization.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects.Milestones;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Name = "FindMilestoneStatusesResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class FindMilestoneStatusesResponse : BaseResponse
    {
        [DataMember(Order = 1, IsRequired = false)]
        public List<MilestoneStatusData> MilestoneStatuses { get; set; }
        /// <summary>
        /// Nullable so an absent total stays null rather than reading as 0.
        /// </summary>
        [DataMember(Order = 1, IsRequired = false)]
        public int? TotalCount { get; set; }

        public override int? GetItemCount()
        {
            // Counts only MilestoneStatuses; null when that list is missing.
            return MilestoneStatuses?.Count;
        }
    }
}
