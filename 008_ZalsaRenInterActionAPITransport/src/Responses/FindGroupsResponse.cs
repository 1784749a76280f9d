/*
 * Returns found groups together with a user list and an optional total as a data contract.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Name = "FindGroupsResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class FindGroupsResponse : BaseResponse
    {
        [DataMember(Order = 1, IsRequired = false)]
        public List<GroupData> Groups { get; set; }
        /// <summary>
        /// Not counted by GetItemCount, which looks only at Groups.
        /// </summary>
        [DataMember(Order = 1, IsRequired = false)]
        public List<UserData> Users { get; set; }
        [DataMember(Order = 1, IsRequired = false)]
        public int? TotalCount { get; set; }

        public override int? GetItemCount()
        {
            // Null when Groups was absent, even if Users holds entries.
            return Groups?.Count;
        }
    }
}
