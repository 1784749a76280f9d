/*
 * Carries project security entries as a data contract; GetItemCount reports how many came back.
 */
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Name = "FindProjectSecurityResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class FindProjectSecurityResponse : BaseResponse
    {
        [DataMember(Order = 1, IsRequired = false)]
        public List<ProjectSecurityData> ProjectSecurityList { get; set; }

        public override int? GetItemCount()
        {
            // Null when ProjectSecurityList was not deserialized.
            return ProjectSecurityList?.Count;
        }
    }
}
