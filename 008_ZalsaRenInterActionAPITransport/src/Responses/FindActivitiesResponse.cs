using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// FindActivities Response
    /// </summary>
    [DataContract(Name = "FindActivitiesResponse", Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class FindActivitiesResponse : BaseResponse
    {
        /// <summary>
        /// Activities
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<ActivityData> Activities { get; set; }

        /// <summary>
        /// Projects
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<ProjectData> Projects { get; set; }

        /// <summary>
        /// Originators
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<UserData> Originators { get; set; }

        /// <summary>
        /// HasNextPage
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool HasNextPage { get; set; }

        /// <summary>
        /// TotalCount
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public int? TotalCount { get; set; }

        /// <summary>
        /// Gets the count of items.
        /// </summary>
        /// <returns>item count</returns>
        public override int? GetItemCount()
        {
            // Only Activities are counted; Projects and Originators are lookups for those
            // activities and are left out, so three activities sharing one project give 3, not 4.
            // A null Activities list gives null even when HasNextPage or TotalCount are set, and
            // this value is the size of the current page, never TotalCount.
            return Activities?.Count;
        }
    }
}
