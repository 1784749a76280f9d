/*
 * Returns a page of folders with a next-page flag and an optional total, all optional contract
 * members.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Name = "FindFoldersResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class FindFoldersResponse : BaseResponse
    {
        [DataMember(Order = 1, IsRequired = false)]
        public List<FolderData> Folders { get; set; }

        /// <summary>
        /// False both when the server says there is no next page and when the element is missing.
        /// </summary>
        [DataMember(Order = 1, IsRequired = false)]
        public bool HasNextPage { get; set; }

        /// <summary>
        /// Null when no total was sent, distinct from a total of 0.
        /// </summary>
        [DataMember(Order = 1, IsRequired = false)]
        public int? TotalCount { get; set; }

        public override int? GetItemCount()
        {
            // Counts only the folders in this reply.
            return Folders?.Count;
        }
    }
}
