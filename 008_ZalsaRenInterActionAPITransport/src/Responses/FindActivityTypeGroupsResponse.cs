using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Find Activity Type Groups Response
    /// </summary>
    [DataContract(Name = "FindActivityTypeGroupsResponse", Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class FindActivityTypeGroupsResponse : BaseResponse
    {
        /// <summary>
        /// ActivityTypeGroups
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<ActivityTypeGroupData> ActivityTypeGroups { get; set; }

        /// <summary>
        /// Gets the count of items.
        /// </summary>
        /// <returns>item count</returns>
        public override int? GetItemCount()
        {
            // Counts only ActivityTypeGroups; null is returned when the list was not set, and 0
            // for an empty list, so the two cases stay distinct for the client.
            return ActivityTypeGroups?.Count;
        }
    }
}
