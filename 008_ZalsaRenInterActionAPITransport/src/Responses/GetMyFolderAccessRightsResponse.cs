/*
 * Returns the current user's folder access rights as a list added to BaseResponse.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Namespace = REITransport.V1Namespace, Name = "GetMyFolderAccessRightsResponse")]
    public class GetMyFolderAccessRightsResponse : BaseResponse
    {
        #region Properties

        /// <summary>
        /// A public field, not a property; DataMember serializes fields in the same way.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<UserFolderAccessRightsData> CurrentUserAccessRights;

        #endregion
    }
}
