/*
 * Returns one folder record on top of the BaseResponse members.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Namespace = REITransport.V1Namespace, Name = "GetFolderResponse")]
    public class GetFolderResponse : BaseResponse
    {
        #region Properties
        /// <summary>
        /// Optional, so a reply without a folder leaves this null.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public FolderData Folder { get; set; }

        #endregion
    }
}
