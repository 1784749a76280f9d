/*
 * Returns a list of project types with an optional total count, and reports how many types this
 * response holds through the GetItemCount override.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;
namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Namespace = REITransport.V1Namespace, Name = "FindProjectTypesResponse")]
    public class FindProjectTypesResponse : BaseResponse
    {
        #region Properties

        [DataMember(IsRequired = false, Order = 1)]
        public List<ProjectTypeData> ProjectTypes { get; set; }

        /// <summary>
        /// Nullable, so a reply without the element keeps null rather than 0; GetItemCount reads
        /// the list, not this value.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public int? TotalCount { get; set; }

        #endregion

        /// <summary>
        /// Null when the list is absent, so a missing list and an empty one (0) stay distinct;
        /// three types give 3.
        /// </summary>
        public override int? GetItemCount()
        {
            if (this.ProjectTypes == null)
            {
                return null;
            }
            else
            {
                return this.ProjectTypes.Count;
            }
        }
    }
}
