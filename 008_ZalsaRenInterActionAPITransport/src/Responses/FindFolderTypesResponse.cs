/*
 * Holds the folder types returned by a search as a data contract, with GetItemCount giving the
 * list size.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Name = "FindFolderTypesResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class FindFolderTypesResponse : BaseResponse
    {
        [DataMember(Order = 1, IsRequired = false)]
        public List<FolderTypeData> FolderTypes { get; set; }

        public override int? GetItemCount()
        {
            // An absent list yields null instead of 0.
            return FolderTypes?.Count;
        }
    }
}
