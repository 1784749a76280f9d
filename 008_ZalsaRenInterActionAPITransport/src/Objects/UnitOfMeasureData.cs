/*
 * Describes a unit of measure: name, ISO code, external system code, display mask, active and
 * searchable flags, and string audit fields. Unlike most contracts here, it does not derive from
 * TransportDataObject, so it carries nothing that base class adds.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Name = "UnitOfMeasureData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class UnitOfMeasureData
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ExternalSystemCode { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Name { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string DisplayMask { get; set; }

        /// <summary>
        /// An omitted flag deserializes as false, so a message without IsActive yields an inactive
        /// unit.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool IsActive { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool IsSearchable { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ISOCode { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string LastEditDateTime { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string LastEditId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string CreateDateTime { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string CreateId { get; set; }
    }
}
