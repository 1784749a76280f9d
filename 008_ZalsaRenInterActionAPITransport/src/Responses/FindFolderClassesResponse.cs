/*
 * Carries the folder classes found by a search; GetItemCount exposes the list size through the
 * base response.
 */
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Name = "FindFolderClassesResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class FindFolderClassesResponse : BaseResponse
    {
        [DataMember(Order = 1, IsRequired = false)]
        public List<FolderClassData> FolderClasses { get; set; }

        public override int? GetItemCount()
        {
            // Null-conditional: an absent list gives null, not 0.
            return FolderClasses?.Count;
        }
    }
}
