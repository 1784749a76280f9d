/*
 * Returns task statuses with an optional total count, and reports how many statuses this response
 * carries through GetItemCount.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Namespace = REITransport.V1Namespace, Name = "FindTaskStatusesResponse")]
    public class FindTaskStatusesResponse : BaseResponse
    {
        #region Properties

        [DataMember(IsRequired = false, Order = 1)]
        public List<TaskStatusData> TaskStatuses { get; set; }

        /// <summary>
        /// Stays null when not sent; it is independent of the list, which GetItemCount reads
        /// instead.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public int? TotalCount { get; set; }

        #endregion

        /// <summary>
        /// Null for a missing list, otherwise its Count, so an empty TaskStatuses list reports 0.
        /// </summary>
        public override int? GetItemCount()
        {
            if (this.TaskStatuses == null)
            {
                return null;
            }
            else
            {
                return this.TaskStatuses.Count;
            }
        }
    }
}
