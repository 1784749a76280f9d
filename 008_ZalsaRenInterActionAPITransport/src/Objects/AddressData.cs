/*
 * Defines the serialized form of an address: its location type, street and place parts,
 * preformatted text, owner and folder ids, sharing and external-system flags, audit strings and an
 * update action. All members are optional and share Order 1, so the serializer writes them
 * alphabetically by name. Folder-specific mailing addresses nest inside each address as a list of
 * MailingAddressData.
 */
#region Using Directives

using System.Runtime.Serialization;
using System.Collections.Generic;

using ZalsaRen.InterAction.API.Common;

#endregion

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Namespace = Constants.NamespaceTransport, Name = "AddressData")]
    public class AddressData : TransportDataObject
    {
        #region Public Properties

        #region Standard
        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        /// <summary>
        /// LocationType and LocationTypeId are separate strings kept in step by nothing here; the
        /// same holds for State with StateName and CountryName with CountryId.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string LocationType { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string LocationTypeId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Description { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Street { get; set; }

        /// <summary>
        /// FormattedAddress sits alongside the separate parts and is not built from them by this
        /// class.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string FormattedAddress { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string City { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string State { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string StateName { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string PostalCode { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string CountryName { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string CountryId { get; set; }

        /// <summary>
        /// OwningContactId and ContactId are two distinct members; this class sets neither from the
        /// other.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string OwningContactId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ContactId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string FolderId { get; set; }

        /// <summary>
        /// May be null, which stays distinct from an empty list once serialized.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<MailingAddressData> FolderSpecificMailingAddresses { get; set; }

        /// <summary>
        /// The four flags are plain bools, so any flag missing from a message reads as false.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool IsGlobalMailingAddress { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool IsSharedAddress { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool IsGlobalAddress { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool IsExternalSystemManaged { get; set; }

        /// <summary>
        /// External system ids are opaque strings, and this class does not link them to
        /// IsExternalSystemManaged.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string ExternalSystemId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ExternalSystemSourceId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Additional { get; set; }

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

        #endregion

        #endregion
    }
}
