/*
 * Returns a list of users as the only member added to BaseResponse.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Namespace = REITransport.V1Namespace, Name = "GetProxyForUsersResponse")]
    public class GetProxyForUsersResponse : BaseResponse
    {
        #region Properties

        /// <summary>
        /// IsRequired is not set, so it takes the optional default.
        /// </summary>
        [DataMember(Order = 1)]
        public List<UserData> Users { get; set; }

        #endregion
    }
}
