/*
 * Returns a list of users with an optional total count, and has no GetItemCount override.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Namespace = REITransport.V1Namespace, Name = "GetProxyUsersResponse")]
    public class GetProxyUsersResponse : BaseResponse
    {
        #region Properties

        [DataMember(Order = 1)]
        public List<UserData> Users { get; set; }

        /// <summary>
        /// Nullable, so a reply without a total leaves null rather than 0.
        /// </summary>
        [DataMember(Order = 1)]
        public int? TotalCount { get; set; }

        #endregion
    }
}
