/*
 * Carries the current user's project access rights as a list; GetItemCount reports how many
 * entries came back.
 */
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Name = "FindMyProjectSecurityResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class FindMyProjectSecurityResponse : BaseResponse
    {
        [DataMember(Order = 1, IsRequired = false)]
        public List<MyProjectAccessRightsData> MyProjectAccessRights { get; set; }

        public override int? GetItemCount()
        {
            // Null when MyProjectAccessRights was not sent, 0 for an empty list.
            return MyProjectAccessRights?.Count;
        }
    }
}
