/*
 * Returns one page of projects together with a list of project field definitions, a next-page flag
 * and an optional total count. GetItemCount counts only the Projects list, so the definitions
 * never add to the number it reports.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;
namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Namespace = REITransport.V1Namespace, Name = "FindProjectsResponse")]
    public class FindProjectsResponse : BaseResponse
    {
        #region Properties

        [DataMember(IsRequired = false, Order = 1)]
        public List<ProjectData> Projects { get; set; }

        /// <summary>
        /// A plain bool, so if the element is missing on deserialization it stays false, which
        /// reads as no further page.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool HasNextPage { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public int? TotalCount { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public List<ProjectFieldDefinitionData> ProjectFieldDefinitions { get; set; }

        #endregion

        /// <summary>
        /// Counts Projects alone: 25 projects sent with 10 field definitions give 25, and a null
        /// list gives null.
        /// </summary>
        public override int? GetItemCount()
        {
            if (this.Projects == null)
            {
                return null;
            }
            else
            {
                return this.Projects.Count;
            }
        }
    }
}
