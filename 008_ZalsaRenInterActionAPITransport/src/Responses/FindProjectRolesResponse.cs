/*
 * Carries project roles as a data contract; GetItemCount reports how many came back.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Name = "FindProjectRolesResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class FindProjectRolesResponse : BaseResponse
    {
        [DataMember(Order = 1, IsRequired = false)]
        public List<ProjectRoleData> ProjectRoles { get; set; }

        public override int? GetItemCount()
        {
            // An absent list yields null instead of 0.
            return ProjectRoles?.Count;
        }
    }
}
