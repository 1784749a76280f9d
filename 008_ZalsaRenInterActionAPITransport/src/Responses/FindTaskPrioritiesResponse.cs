/*
 * Returns task priorities with an optional total count, and reports the number held in this
 * response through GetItemCount.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Namespace = REITransport.V1Namespace, Name = "FindTaskPrioritiesResponse")]
    public class FindTaskPrioritiesResponse : BaseResponse
    {
        #region Properties

        [DataMember(IsRequired = false, Order = 1)]
        public List<TaskPriorityData> TaskPriorities { get; set; }
        /// <summary>
        /// Nullable and separate from the list; GetItemCount ignores it and counts TaskPriorities
        /// instead.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public int? TotalCount { get; set; }

        #endregion

        /// <summary>
        /// A null list gives null; otherwise the list length, so five priorities report 5 whatever
        /// TotalCount holds.
        /// </summary>
        public override int? GetItemCount()
        {
            if (this.TaskPriorities == null)
            {
                return null;
            }
            else
            {
                return this.TaskPriorities.Count;
            }
        }
    }
}
