/*
 * Carries a folder's access permissions as one nullable boolean per permission, each its own
 * optional data member, so a message can set some flags and leave out the rest. A null flag reads
 * back as null, which keeps "not supplied" apart from an explicit false. All members share Order
 * 1, so the serializer emits them sorted alphabetically by name, not in the order they are
 * declared here.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    /// <summary>
    /// Each XML element is named after its property exactly as spelled, so renaming the contract or
    /// any property changes the wire format and both ends must change together.
    /// </summary>
    [DataContract(
        Name = "FolderAccessFlagsData",
        Namespace = "http://www.interaction.example/v1.0/API/Transport")]
    public class FolderAccessFlagsData : TransportDataObject
    {
        /*
        This is a DataContract for the FoldersAccessFlags enumeration.
        Each must be a separate [DataMember] with proper datatype.
         */

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsFolderAdministrationAllowed { get; set; }

        /// <summary>
        /// Read permission is its own flag; a true value here implies nothing about the add, edit
        /// or delete flags below, and the reverse holds too.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsReadAllowed { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsAddContactAllowed { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsDeleteContactAllowed { get; set; }

        /// <summary>
        /// The two link flags are separate members and can be set independently of each other.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsLinkIntoAllowed { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsLinkFromAllowed { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsSetFlagAllowed { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsClearFlagAllowed { get; set; }

        /// <summary>
        /// The Add, Edit and Delete flags from here on are independent members; setting one implies
        /// nothing about the others, so a client must check each flag it needs rather than
        /// inferring one from another.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsAddAddressesAllowed { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsAddPhonesAllowed { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsAddElectronicAddressesAllowed { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsAddRelatedContactsAllowed { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsAddActivitiesAllowed { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsAddClassificationsAllowed { get; set; }

        /// <summary>
        /// Edit permissions are split per part of a contact, so a folder may allow editing names
        /// but not, for example, phones.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsEditContactNameAllowed { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsEditCompanyAssocationAllowed { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsEditAddressesAllowed { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsEditPhonesAllowed { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsEditElectronicAddressesAllowed { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsEditRelatedContactsAllowed { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsEditNotesAllowed { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsEditAdditionalFieldsAllowed { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsEditActivitiesAllowed { get; set; }

        /// <summary>
        /// Delete permissions mirror the add and edit groups one per part, and each may be null on
        /// its own when the sender did not supply it.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsDeleteAddressesAllowed { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsDeletePhonesAllowed { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsDeleteElectronicAddressesAllowed { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsDeleteRelatedContactsAllowed { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsDeleteActivitiesAllowed { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsDeleteClassificationsAllowed { get; set; }

        /// <summary>
        /// The remaining flags concern the folder itself and its additional field and
        /// classification definitions, kept apart from the per-contact flags above.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsEditFolderNameAndSettingsAllowed { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsAddAdditionalFieldDefinitionsAllowed { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsAddClassificationDefinitionsAllowed { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsEditAdditionalFieldDefinitionsAllowed { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsEditClassificationDefinitionsAllowed { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsDeleteAdditionalFieldDefinitionsAllowed { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsDeleteClassificationDefinitionsAllowed { get; set; }
    }
}
