/*
 * Defines the serializable shape of one phone record: identifiers, type labels, number and
 * extension, an associated address id, ownership flags, external-system references and audit
 * fields. Every member is optional and all share Order 1, so DataContractSerializer writes them
 * sorted alphabetically by name.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Name = "PhoneData", Namespace = "http://www.interaction.example/v1.0/API/Transport")]
    public class PhoneData : TransportDataObject
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string LocationType { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string LocationTypeId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Type { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string TypeId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Description { get; set; }

        /// <summary>
        /// Only the address id is carried here, not an address object, so a reader that needs the
        /// address must look it up by this id.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string AssociatedAddressId { get; set; }

        /// <summary>
        /// Number and extension are separate free-text strings; this class enforces no number
        /// format.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string PhoneNumber { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Extension { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string OwningContactId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ContactId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string FolderId { get; set; }

        /// <summary>
        /// Plain bools: a missing element deserializes as false and the value is always written, so
        /// false cannot be told apart from "not sent".
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool IsSharedPhone { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool IsGlobalPhone { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool IsExternalSystemManaged { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ExternalSystemId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ExternalSystemSourceId { get; set; }

        /// <summary>
        /// Timestamps are strings with no format check in this class.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string LastEditDateTime { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string LastEditId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string CreateDateTime { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string CreateId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string UpdateAction { get; set; }
    }
}
