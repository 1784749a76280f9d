/*
 * Returns project relationships with the related projects, an optional total and a next-page flag.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Name = "FindProjectRelationshipsResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class FindProjectRelationshipsResponse : BaseResponse
    {
        [DataMember(Order = 1, IsRequired = false)]
        public List<ProjectRelationshipData> ProjectRelationships { get; set; }
        /// <summary>
        /// Holds project data that sits alongside the relationships and is not counted.
        /// </summary>
        [DataMember(Order = 1, IsRequired = false)]
        public List<ProjectData> RelatedProjects { get; set; }
        /// <summary>
        /// Null when no total was sent, distinct from 0.
        /// </summary>
        [DataMember(Order = 1, IsRequired = false)]
        public int? TotalCount { get; set; }
        [DataMember(Order = 1, IsRequired = false)]
        public bool HasNextPage { get; set; }

        public override int? GetItemCount()
        {
            // Counts only ProjectRelationships, so 4 relationships with 2 related projects gives
            // 4.
            return ProjectRelationships?.Count;
        }
    }
}
