using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects {
  /// <summary>
  /// A common contact data object used to create, update and view all contacts.
  /// </summary>
  [DataContract(Name="ContactData", Namespace=TransportData.Constants.NamespaceData)]
  public class ContactData:TransportDataObject {
    #region Properties
    /// <summary>
    /// EmitDefaultValue is false on these members, so null strings, null lists and null objects are
    /// left out of the output entirely. A receiver therefore sees an absent element, not an
    /// explicit null.
    /// </summary>
    [DataMember(IsRequired=false, Order=1, EmitDefaultValue=false)]
    public string Id { get; set; }
    [DataMember(IsRequired=false, Order=1, EmitDefaultValue=false)]
    public string DisplayName { get; set; }
    [DataMember(IsRequired=false, Order=1, EmitDefaultValue=false)]
    public string GoesBy { get; set; }
    [DataMember(IsRequired=false, Order=1, EmitDefaultValue=false)]
    public string CompanyName { get; set; }
    /// <summary>
    /// The entity type is an unconstrained string. No checks are made against known types.
    /// </summary>
    [DataMember(IsRequired=false, Order=1, EmitDefaultValue=false)]
    public string ContactEntityType { get; set; }
    /// <summary>
    /// Gets or sets the LastEditDateTime.
    /// </summary>
    [DataMember(IsRequired=false, Order=1, EmitDefaultValue=false)]
    public string LastEditDateTime { get; set; }
    [DataMember(IsRequired=false, Order=1, EmitDefaultValue=false)]
    public string LastEditId { get; set; }
    [DataMember(IsRequired=false, Order=1, EmitDefaultValue=false)]
    public string CreateDateTime { get; set; }
    [DataMember(IsRequired=false, Order=1, EmitDefaultValue=false)]
    public string CreateId { get; set; }
    [DataMember(IsRequired=false, Order=1, EmitDefaultValue=false)]
    public string FirstName { get; set; }
    [DataMember(IsRequired=false, Order=1, EmitDefaultValue=false)]
    public string MiddleName { get; set; }
    [DataMember(IsRequired=false, Order=1, EmitDefaultValue=false)]
    public string LastName { get; set; }
    [DataMember(IsRequired=false, Order=1, EmitDefaultValue=false)]
    public string Title { get; set; }
    [DataMember(IsRequired=false, Order=1, EmitDefaultValue=false)]
    public string Suffix { get; set; }
    /// <summary>
    /// Gets or sets the job title.
    /// </summary>
    [DataMember(IsRequired=false, Order=1, EmitDefaultValue=false)]
    public string JobTitle { get; set; }
    /// <summary>
    /// Gets or sets the department.
    /// </summary>
    [DataMember(IsRequired=false, Order=1, EmitDefaultValue=false)]
    public string Department { get; set; }
    [DataMember(IsRequired=false, Order=1, EmitDefaultValue=false)]
    public string AssistantName { get; set; }
    /// <summary>
    /// Passed through unchanged, with no validation in this class.
    /// </summary>
    [DataMember(IsRequired=false, Order=1, EmitDefaultValue=false)]
    public string UserFirmScope { get; set; }
    /// <summary>
    /// Contact Addresses, at least MailingAddress should always be provided
    /// when saving contact..
    /// </summary>
    [DataMember(IsRequired=false, Order=1, EmitDefaultValue=false)]
    public List<AddressData> Addresses { get; set; }
    /// <summary>
    /// Phones and the other collections may be null or empty. The serializer does not require any
    /// entry to be present.
    /// </summary>
    [DataMember(IsRequired=false, Order=1, EmitDefaultValue=false)]
    public List<PhoneData> Phones { get; set; }
    [DataMember(IsRequired=false, Order=1, EmitDefaultValue=false)]
    public List<ElectronicAddressData> ElectronicAddresses { get; set; }

    [DataMember(IsRequired=false, Order=1, EmitDefaultValue=false)]
    public List<ContactAdditionalFieldData> AdditionalFields { get; set; }
    /// <summary>
    /// Gets or sets the notes.
    /// </summary>
    [DataMember(Order=1, EmitDefaultValue=false)]
    public List<NoteData> Notes { get; set; }

    /// <summary>
    /// Nullable and not emitted when null, so an unknown note state differs from an explicit false
    /// on the wire.
    /// </summary>
    [DataMember(Order=1,EmitDefaultValue=false)]
    public bool? HasNotes { get; set; }

    /// <summary>
    /// Gets or sets the UserContactExtendedData.
    /// </summary>
    [DataMember(IsRequired=false, Order=1, EmitDefaultValue=false)]
    public UserContactExtendedData UserContactExtendedData { get; set; }
    /// <summary>
    /// Gets or sets the FirmContactExtendedData.
    /// </summary>
    [DataMember(IsRequired=false, Order=1, EmitDefaultValue=false)]
    public FirmContactExtendedData FirmContactExtendedData { get; set; }

    /// <summary>
    /// Omitted from output when null, like the other members of this class.
    /// </summary>
    [DataMember(IsRequired=false, Order=1, EmitDefaultValue=false)]
    public string UpdateAction { get; set; }
    /// <summary>
    /// The primary email, phone and mailing address are separate members from the Addresses, Phones
    /// and ElectronicAddresses lists. Nothing here keeps them consistent with those lists.
    /// </summary>
    [DataMember(IsRequired=false, Order=1, EmitDefaultValue=false)]
    public ElectronicAddressData PrimaryEmail { get; set; }
    [DataMember(IsRequired=false, Order=1, EmitDefaultValue=false)]
    public PhoneData PrimaryPhone { get; set; }
    /// <summary>
    /// A contact can be saved with this member null, because it is not marked IsRequired and is
    /// dropped from output when null.
    /// </summary>
    [DataMember(IsRequired=false, Order=1, EmitDefaultValue=false)]
    public AddressData MailingAddress { get; set; }

    /// <summary>
    /// Gets or set the record state of this contact
    /// </summary>
    [DataMember(IsRequired=false, Order=1, EmitDefaultValue=false)]
    public string ContactState { get; set; }
    /// <summary>
    /// Gets or sets the FormerEmploymentDetails.
    /// Format: Role - Company; Role - Company;
    /// </summary>
    [DataMember(IsRequired=false, Order=1, EmitDefaultValue=false)]
    public string FormerEmploymentDetails { get; set; }
    /// <summary>
    /// Gets or set the locale of the contact record.
    /// </summary>
    [DataMember(IsRequired=false, Order=1, EmitDefaultValue=false)]
    public LocaleData Locale { get; set; }
    /// <summary>
    /// Gets or sets the Parent Contact Id for non English version of 
    /// the contact.
    /// </summary>
    [DataMember(IsRequired=false, Order=1, EmitDefaultValue=false)]
    public string ParentId { get; set; }
    /// <summary>
    /// Gets or sets the English version of the contact's ID for Non-English 
    /// record.
    /// This is also a place holder for the ContactDetails returned in response of 
    /// ContactDataRetrieveForWeb
    /// </summary>
    [DataMember(IsRequired=false, Order=1, EmitDefaultValue=false)]
    public List<ContactData> AlternateLanguageVersions { get; set; }
    #endregion
  }
}
