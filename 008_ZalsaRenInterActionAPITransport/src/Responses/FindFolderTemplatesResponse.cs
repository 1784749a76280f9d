/*
 * Holds the folder templates returned by a search as a data contract, with GetItemCount giving the
 * list size.
 */
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Name = "FindFolderTemplatesResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class FindFolderTemplatesResponse : BaseResponse
    {
        [DataMember(Order = 1, IsRequired = false)]
        public List<FolderTemplateData> FolderTemplates { get; set; }

        public override int? GetItemCount()
        {
            // Null when FolderTemplates was not deserialized.
            return FolderTemplates?.Count;
        }
    }
}
