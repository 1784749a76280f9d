/*
 * Describes a project record as exchanged over the transport. Name and primary type are
 * FieldValueData, client and manager are ProjectMemberData, and types and extra fields are
 * ProjectFieldData. Each nullable CanView flag sits beside the value it goes with. Every member
 * has Order 1, so the serializer writes them in ordinal name order after inherited members:
 * CanViewName goes first, CanViewTypes and Client follow, and UpdateAction comes last.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(
    Name = "ProjectData",
    Namespace = "http://www.interaction.example/v1.0/API/Transport")]
    public class ProjectData : TransportDataObject
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ModuleId { get; set; }

        [DataMember(Order = 1)]
        public FieldValueData Name { get; set; }

        [DataMember(Order = 1)]
        public bool? CanViewName { get; set; }

        [DataMember(Order = 1)]
        public ProjectMemberData Client { get; set; }

        [DataMember(Order = 1)]
        public ProjectMemberData ManagedBy { get; set; }

        [DataMember(Order = 1)]
        public FieldValueData PrimaryType { get; set; }

        [DataMember(Order = 1)]
        public bool? CanViewTypes { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public ProjectFieldData Types { get; set; }

        /// <summary>
        /// A null list and an empty list differ on the wire. Null is written as a nil element, and
        /// an empty list as an element with no children.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<ProjectFieldData> Fields { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string UpdateAction { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool IsFavorite { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string LastEditId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string LastEditDateTime { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string CreateId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string CreateDateTime { get; set; }
    }
}
