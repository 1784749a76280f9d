/*
 * Returns task types with an optional total count, and reports how many types this response
 * carries through GetItemCount.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Namespace = REITransport.V1Namespace, Name = "FindTaskTypesResponse")]
    public class FindTaskTypesResponse : BaseResponse
    {
        #region Properties

        [DataMember(IsRequired = false, Order = 1)]
        public List<TaskTypeData> TaskTypes { get; set; }

        /// <summary>
        /// Nullable so that a missing total stays null; GetItemCount does not consult it.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public int? TotalCount { get; set; }

        #endregion

        /// <summary>
        /// A null list gives null; three task types give 3, regardless of TotalCount.
        /// </summary>
        public override int? GetItemCount()
        {
            if (this.TaskTypes == null)
            {
                return null;
            }
            else
            {
                return this.TaskTypes.Count;
            }
        }
    }
}
