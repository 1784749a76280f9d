/*
 * Returns one page of users with a next-page flag and an optional total count; GetItemCount
 * reports only how many users this page holds.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Namespace = REITransport.V1Namespace, Name = "FindUsersResponse")]
    public class FindUsersResponse : BaseResponse
    {
        #region Properties

        [DataMember(IsRequired = false, Order=1)]
        public List<UserData> Users { get; set; }

        /// <summary>
        /// A bool without a nullable form, so a missing element reads as false.
        /// </summary>
        [DataMember(IsRequired = false, Order=1)]
        public bool HasNextPage { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public int? TotalCount { get; set; }

        #endregion

        /// <summary>
        /// Null when Users is absent; 50 users on a page give 50 even if TotalCount is larger.
        /// </summary>
        public override int? GetItemCount()
        {
            if (this.Users == null)
            {
                return null;
            }
            else
            {
                return this.Users.Count;
            }
        }
    }
}
