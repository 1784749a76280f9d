/*
 * Defines the serializable shape of one electronic address record exchanged through the transport
 * layer: identifiers and type labels, the address text, three sharing and ownership flags,
 * external-system references and audit fields. Every member is optional on the wire and all share
 * Order 1, so DataContractSerializer writes them sorted alphabetically by name rather than in
 * declared order.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    /// <summary>
    /// The contract name and namespace, not the CLR type name, form the XML qualified name, so both
    /// must match what the other side of the exchange expects.
    /// </summary>
    [DataContract(
        Name = "ElectronicAddressData",
        Namespace = "http://www.interaction.example/v1.0/API/Transport")]
    public class ElectronicAddressData : TransportDataObject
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

        [DataMember(IsRequired = false, Order = 1)]
        public string AddressText { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string OwningContactId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ContactId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string FolderId { get; set; }

        /// <summary>
        /// Plain bool rather than bool?, so an absent element deserializes as false and the value
        /// is always written; a receiver cannot tell "not sent" from false.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool IsSharedElectronicAddress { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool IsGlobalElectronicAddress { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool IsExternalSystemManaged { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ExternalSystemId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ExternalSystemSourceId { get; set; }

        /// <summary>
        /// Timestamps travel as strings; no date format is checked or parsed in this class, so the
        /// text passes through as given.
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
