/*
 * Carries the task groups found, without paging or total members, so GetItemCount is the only
 * count it offers.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Namespace = REITransport.V1Namespace, Name = "FindTaskGroupsResponse")]
    public class FindTaskGroupsResponse : BaseResponse
    {
        #region Properties

        [DataMember(IsRequired = false, Order = 1)]
        public List<TaskGroupData> TaskGroups { get; set; }

        #endregion

        /// <summary>
        /// Returns null for a missing TaskGroups list and its length otherwise, so two groups give
        /// 2.
        /// </summary>
        public override int? GetItemCount()
        {
            if (this.TaskGroups == null)
            {
                return null;
            }
            else
            {
                return this.TaskGroups.Count;
            }
        }
    }
}
