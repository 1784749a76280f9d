/*
 * Declares the data contract a caller sends to choose which parts of a contact come back,
 * extending the shared return options with contact-specific switches. Enum-valued options are
 * typed as strings, each tagged with an EnumProperty that names its enum type and default. The
 * on/off options are nullable booleans tagged with a TransportProperty default of false. All
 * members share one DataMember order, so DataContractSerializer writes the inherited members first
 * and then this class's members alphabetically. ToString passes every property declared here, plus
 * three inherited ones, to the StringBuilder Append helpers to build a text form of the options.
 */
using System.Runtime.Serialization;
using System.Text;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// The contract name and namespace come from TransportConstants, so renaming the class does not
    /// change its serialized name.
    /// </summary>
    [DataContract(Name = TransportConstants.ContactReturnOptionsDataName, Namespace = TransportConstants.TransportNamespace)]
    public class ContactReturnOptionsData : ReturnOptionsData
    {
        /// <summary>
        /// Typed as string, not as the enum. The attribute links it to UserFirmPreferenceIndicator
        /// and names Unknown as its default.
        /// </summary>
        [EnumProperty(typeof(UserFirmPreferenceIndicator), DefaultValue = UserFirmPreferenceIndicator.Unknown)]
        [DataMember(Order = TransportConstants.DefaultMessageMemberOrder)]
        public string UserFirmPreference { get; set; }

        /// <summary>
        /// The default is fully qualified because, inside this class, the bare name AddressFlags
        /// binds to the string property of that name. typeof expects a type, so there the bare name
        /// resolves to the enum.
        /// </summary>
        [DataMember(Order = TransportConstants.DefaultMessageMemberOrder), EnumProperty(typeof(AddressFlags), DefaultValue = ZalsaRen.InterAction.API.Common.Enumeration.AddressFlags.All)]
        public string AddressFlags { get; set; }

        [DataMember(Order = TransportConstants.DefaultMessageMemberOrder), EnumProperty(typeof(PhoneFlags), DefaultValue = ZalsaRen.InterAction.API.Common.Enumeration.PhoneFlags.All)]
        public string PhoneFlags { get; set; }

        [DataMember(Order = TransportConstants.DefaultMessageMemberOrder), EnumProperty(typeof(ElectronicAddressFlags), DefaultValue = ZalsaRen.InterAction.API.Common.Enumeration.ElectronicAddressFlags.All)]
        public string ElectronicAddressFlags { get; set; }

        /// <summary>
        /// Nullable, so an unset value (null) stays distinct from an explicit false. The attribute
        /// names false as the default.
        /// </summary>
        [TransportProperty(DefaultValue = false)]
        [DataMember(Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? IncludeFolderSpecificPhonesAndAddresses { get; set; }

        [TransportProperty(DefaultValue = false)]
        [DataMember(Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? IncludeFolderSpecificNotes { get; set; }

        [TransportProperty(DefaultValue = false)]
        [DataMember(Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? IncludeKnowsRelationship { get; set; }

        /// <summary>
        /// Uses the same AdditionalFieldTypeIndicator enum as IncludeAdditionalFieldDefinitions,
        /// and both default to None, so field values and field definitions are chosen separately.
        /// </summary>
        [EnumProperty(typeof(AdditionalFieldTypeIndicator), DefaultValue = AdditionalFieldTypeIndicator.None)]
        [DataMember(Order = TransportConstants.DefaultMessageMemberOrder)]
        public string IncludeAdditionalFields { get; set; }

        [DataMember(Order = TransportConstants.DefaultMessageMemberOrder), TransportProperty(DefaultValue = false)]
        public bool? IncludeAdditionalFieldsWithoutValues { get; set; }

        [EnumProperty(typeof(AdditionalFieldTypeIndicator), DefaultValue = AdditionalFieldTypeIndicator.None)]
        [DataMember(Order = TransportConstants.DefaultMessageMemberOrder)]
        public string IncludeAdditionalFieldDefinitions { get; set; }

        [TransportProperty(DefaultValue = false)]
        [DataMember(Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? IncludeSponsors { get; set; }

        [TransportProperty(DefaultValue = false)]
        [DataMember(Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? IncludeContactState { get; set; }

        #region Explicit Future Pattern Fields
        [TransportProperty(DefaultValue = false)]
        [DataMember(Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? IncludeFlags { get; set; }

        [EnumProperty(typeof(NoteTypeIndicator), DefaultValue = NoteTypeIndicator.None)]
        [DataMember(Order = TransportConstants.DefaultMessageMemberOrder)]
        public string IncludeNotes { get; set; }

        [TransportProperty(DefaultValue = false)]
        [DataMember(Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? IncludeUserPersonFirmCompanyInfo { get; set; }

        /// <summary>
        /// Appends each option with its label in a fixed order that does not follow declaration
        /// order. For example, IncludeFolderSpecificNotes comes after
        /// IncludeUserPersonFirmCompanyInfo, and IncludeFlags comes near the end.
        /// </summary>
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(UserFirmPreference, "UserFirmPreference");
            stringBuilder.Append(AddressFlags, "AddressFlags");
            stringBuilder.Append(PhoneFlags, "PhoneFlags");
            stringBuilder.Append(ElectronicAddressFlags, "ElectronicAddressFlags");
            stringBuilder.Append(IncludeFolderSpecificPhonesAndAddresses, "IncludeFolderSpecificPhonesAndAddresses");
            stringBuilder.Append(IncludeKnowsRelationship, "IncludeKnowsRelationship");
            stringBuilder.Append(IncludeAdditionalFields, "IncludeAdditionalFields");
            stringBuilder.Append(IncludeAdditionalFieldsWithoutValues, "IncludeAdditionalFieldsWithoutValues");
            stringBuilder.Append(IncludeAdditionalFieldDefinitions, "IncludeAdditionalFieldDefinitions");
            stringBuilder.Append(IncludeSponsors, "IncludeSponsors");
            stringBuilder.Append(IncludeContactState, "IncludeContactState");
            stringBuilder.Append(IncludeNotes, "IncludeNotes");
            stringBuilder.Append(IncludeUserPersonFirmCompanyInfo, "IncludeUserPersonFirmCompanyInfo");
            stringBuilder.Append(IncludeFolderSpecificNotes, "IncludeFolderSpecificNotes");
            stringBuilder.Append(IncludeFlags, "IncludeFlags");
            // IncludeQueryResults, IncludeTotalCount and SortContext are inherited from
            // ReturnOptionsData and are written last.
            stringBuilder.Append(IncludeQueryResults, "IncludeQueryResults");
            stringBuilder.Append(IncludeTotalCount, "IncludeTotalCount");
            stringBuilder.Append(SortContext, "SortContext");
            return stringBuilder.ToString();
        }
        #endregion
    }
}
