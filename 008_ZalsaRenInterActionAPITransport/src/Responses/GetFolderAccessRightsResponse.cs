/*
 * Returns the access rights of a folder as a single object added to BaseResponse.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Namespace = REITransport.V1Namespace, Name = "GetFolderAccessRightsResponse")]
    public class GetFolderAccessRightsResponse : BaseResponse
    {
        /// <summary>
        /// IsRequired is left out here, so it takes the default of optional.
        /// </summary>
        [DataMember(Order = 1)]
        public FolderAccessRightsData AccessRights { get; set; }
    }
}
