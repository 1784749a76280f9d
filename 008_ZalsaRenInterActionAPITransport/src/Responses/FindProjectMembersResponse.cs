/*
 * Returns a page of project members with the related projects, a next-page flag and an optional
 * total.
 */
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Name = "FindProjectMembersResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class FindProjectMembersResponse : BaseResponse
    {
        [DataMember(Order = 1, IsRequired = false)]
        public List<ProjectMemberData> ProjectMembers { get; set; }
        /// <summary>
        /// A side list that is not counted; GetItemCount looks only at ProjectMembers.
        /// </summary>
        [DataMember(Order = 1, IsRequired = false)]
        public List<ProjectData> Projects { get; set; }
        /// <summary>
        /// Reads as false both for a last page and for a missing element.
        /// </summary>
        [DataMember(Order = 1, IsRequired = false)]
        public bool HasNextPage { get; set; }
        [DataMember(Order = 1, IsRequired = false)]
        public int? TotalCount { get; set; }

        public override int? GetItemCount()
        {
            // Null when ProjectMembers is absent, whatever Projects holds.
            return ProjectMembers?.Count;
        }
    }
}
