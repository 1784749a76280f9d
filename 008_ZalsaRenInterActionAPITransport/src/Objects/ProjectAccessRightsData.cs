/*
 * Groups project permissions by area, each area being a ProjectAccessRightData view/edit pair.
 * Security groups get a list of pairs, while every other area gets a single pair.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Name = "ProjectAccessRightsData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class ProjectAccessRightsData : TransportDataObject
    {
        /// <summary>
        /// Nothing here initializes the list, so it may be null as well as empty; check it before
        /// iterating.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<ProjectAccessRightData> SecurityGroupAccess { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public ProjectAccessRightData MemberAccess { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public ProjectAccessRightData ActivityAccess { get; set; }
        
        [DataMember(IsRequired = false, Order = 1)]
        public ProjectAccessRightData OwnMemberAccess { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public ProjectAccessRightData WebPartAccess { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public ProjectAccessRightData ProjectSecurityAccess { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public ProjectAccessRightData DeleteAccess { get; set; }
    }
}
