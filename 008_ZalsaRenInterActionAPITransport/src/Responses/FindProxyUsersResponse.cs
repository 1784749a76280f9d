/*
 * Returns users with an optional total count; its members leave IsRequired out, so it takes the
 * DataMember default of false.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Namespace = REITransport.V1Namespace, Name = "FindProxyUsersResponse")]
    public class FindProxyUsersResponse : BaseResponse
    {
        #region Properties

        [DataMember(Order = 1)]
        public List<UserData> Users { get; set; }

        [DataMember(Order = 1)]
        public int? TotalCount { get; set; }

        #endregion

        /// <summary>
        /// Null when Users was never set; otherwise the number of users in this response only, not
        /// TotalCount.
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
