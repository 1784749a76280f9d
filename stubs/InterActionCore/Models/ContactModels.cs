// Stands in for the core's contact, address, phone, additional-field, project-field and user-account models
// (ZalsaRen.InterAction.API.Core.Models) that the server's translators fill and read.
using System.Collections.Generic;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Data.Enumeration;

namespace ZalsaRen.InterAction.API.Core.Models
{
    public class ActivityContactInformationModel
    {
        public string CompanyContactState { get; set; }

        public string CompanyId { get; set; }

        public string CompanyName { get; set; }

        public ContactModel Contact { get; set; }

        public string ContactAddedToActivityDateTime { get; set; }

        public string ContactEntityType { get; set; }

        public DomainId ContactId { get; set; }

        public string ContactState { get; set; }

        public string DisplayName { get; set; }

        public string PrimaryEmail { get; set; }
    }

    public class AdditionalFieldBooleanConstraintModel
    {
        public bool? DefaultValue { get; set; }

        public string FalseStringValue { get; set; }

        public string TrueStringValue { get; set; }
    }

    public class AdditionalFieldDateConstraintModel
    {
        public GlobalDate DefaultDate { get; set; }

        public int? DefaultRelativeDays { get; set; }

        public GlobalDate DefaultValue { get; set; }

        public DateDefaultType DefaultValueType { get; set; }
    }

    public class AdditionalFieldDecimalConstraintModel
    {
        public double? DefaultValue { get; set; }

        public string DisplayMask { get; set; }

        public double? MaximumValue { get; set; }

        public double? MinimumValue { get; set; }

        public int Precision { get; set; }
    }

    public class AdditionalFieldDefinitionModel
    {
        public AdditionalFieldBooleanConstraintModel BooleanConstraint { get; set; }

        public string CreateDateTime { get; set; }

        public string CreateId { get; set; }

        public DataType DataType { get; set; }

        public AdditionalFieldDateConstraintModel DateConstraint { get; set; }

        public AdditionalFieldDecimalConstraintModel DecimalConstraint { get; set; }

        public string Description { get; set; }

        public string DictionariedFieldId { get; set; }

        public DomainId Id { get; set; }

        public AdditionalFieldIntegerConstraintModel IntegerConstraint { get; set; }

        public bool? IsActive { get; set; }

        public bool? IsMultiValue { get; set; }

        public bool? IsMultiValueUnique { get; set; }

        public bool IsSystem { get; set; }

        public string LastEditDateTime { get; set; }

        public string LastEditId { get; set; }

        public AdditionalFieldListConstraintModel ListConstraint { get; set; }

        public string Name { get; set; }

        public string SecondaryFieldName { get; set; }

        public AdditionalFieldStringConstraintModel StringConstraint { get; set; }

        public UpdateActionIndicator UpdateAction { get; set; }

        public AdditionalFieldUserConstraintModel UserConstraint { get; set; }

        public bool? UsesSecondaryField { get; set; }
    }

    public class AdditionalFieldIntegerConstraintModel
    {
        public int? DefaultValue { get; set; }

        public string DisplayMask { get; set; }

        public int? MaximumValue { get; set; }

        public int? MinimumValue { get; set; }
    }

    public class AdditionalFieldListConstraintModel
    {
        public DomainId DefaultValueId { get; set; }

        public List<AdditionalFieldListItemModel> ListItems { get; set; }
    }

    public class AdditionalFieldListItemModel
    {
        public DomainId AdditionalFieldDefinitionId { get; set; }

        public string ExternalSystemName { get; set; }

        public DomainId Id { get; set; }

        public bool IsActive { get; set; }

        public bool IsSearchable { get; set; }

        public string Name { get; set; }

        public UpdateActionIndicator UpdateAction { get; set; }
    }

    public class AdditionalFieldModel
    {
        public DomainId DefinitionId { get; set; }

        public List<AdditionalFieldValueModel> Values { get; set; }


    }

    public class AdditionalFieldStringConstraintModel
    {
        public string DefaultValue { get; set; }

        public bool IsMultiline { get; set; }

        public int? MaximumLength { get; set; }
    }

    public class AdditionalFieldUserConstraintModel
    {
        public ActiveStatesAllowed ActiveStatesAllowed { get; set; }

        public DomainId DefaultValue { get; set; }

        public ProfessionalTypesAllowed ProfessionalTypesAllowed { get; set; }
    }

    public class AdditionalFieldValueModel
    {
        public string CreateDateTime { get; set; }

        public DomainId CreateId { get; set; }

        public DomainId DefinitionId { get; set; }

        public string DisplayValue { get; set; }

        public DomainId ExternalMultiValueSystemId { get; set; }

        public DomainId ExternalSystemId { get; set; }

        public DomainId ExternalSystemSourceId { get; set; }

        public DomainId Id { get; set; }

        public bool IsEditable { get; set; }

        public bool IsExternalSystemManaged { get; set; }

        public string LastEditDateTime { get; set; }

        public DomainId LastEditId { get; set; }

        public string RelatedData { get; set; }

        public string SecondaryValue { get; set; }

        public UpdateActionIndicator UpdateAction { get; set; }

        public string Value { get; set; }

        public List<AdditionalFieldValueModel> Values { get; set; }
    }

    public class AddressModel
    {
        public string Additional { get; set; }

        public string City { get; set; }

        public DomainId ContactId { get; set; }

        public DomainId CountryId { get; set; }

        public string CountryName { get; set; }

        public string CreateDateTime { get; set; }

        public DomainId CreateId { get; set; }

        public string Description { get; set; }

        public DomainId ExternalSystemId { get; set; }

        public DomainId ExternalSystemSourceId { get; set; }

        public DomainId FolderId { get; set; }

        public List<MailingAddressModel> FolderSpecificMailingAddresses { get; set; }

        public string FormattedAddress { get; set; }

        public DomainId Id { get; set; }

        public bool IsExternalSystemManaged { get; set; }

        public bool IsGlobalAddress { get; set; }

        public bool IsGlobalMailingAddress { get; set; }

        public bool IsSharedAddress { get; set; }

        public string LastEditDateTime { get; set; }

        public DomainId LastEditId { get; set; }

        public string LocationType { get; set; }

        public DomainId LocationTypeId { get; set; }

        public DomainId OwningContactId { get; set; }

        public string PostalCode { get; set; }

        public string State { get; set; }

        public string StateName { get; set; }

        public string Street { get; set; }

        public UpdateActionIndicator UpdateAction { get; set; }

        public UserFirmScopeIndicator UserFirm { get; set; }


    }

    public class AppointmentContactInformationModel
    {
        public ContactStateIndicator? CompanyContactState { get; set; }

        public string CompanyId { get; set; }

        public string CompanyName { get; set; }

        public ContactModel Contact { get; set; }

        public string ContactAddedToAppointmentDateTime { get; set; }

        public string ContactEntityType { get; set; }

        public DomainId ContactId { get; set; }

        public ContactStateIndicator? ContactState { get; set; }

        public string DisplayName { get; set; }

        public string ExternalId { get; set; }

        public string PrimaryEmail { get; set; }
    }

    public class AssociatedContactForUserModel
    {
        public int ContactId { get; set; }

        public DomainId ContactSrcId { get; set; }

        public DomainId FirmContactId { get; set; }

        public string UserAccountName { get; set; }

        public DomainId UserId { get; set; }
    }

    public class CollectionDefaultContactAvailabilitySettingsDataModel
    {
        public DomainId CollectionId { get; set; }

        public DefaultContactAvailabilityForContactCollection DefaultContactAvailabilitySetting { get; set; }

        public UpdateActionIndicator UpdateAction { get; set; }

        public string UserAccountName { get; set; }

        public DomainId UserId { get; set; }
    }

    public class CollectionServerGroupSettingsDataModel
    {
        public DomainId CollectionId { get; set; }

        public string ServerGroupName { get; set; }

        public ContactCollectionServerGroupSettings ServerGroupSettings { get; set; }

        public UpdateActionIndicator UpdateAction { get; set; }

        public string UserAccountName { get; set; }

        public DomainId UserId { get; set; }
    }

    public class CollectionSynchronizationSettingsDataModel
    {
        public ContactCollectionSynchronizationSettings C2LSynchronizationSetting { get; set; }

        public DomainId CollectionId { get; set; }

        public ContactCollectionSynchronizationSettings PIMSynchronizationSetting { get; set; }

        public UpdateActionIndicator UpdateAction { get; set; }

        public string UserAccountName { get; set; }

        public DomainId UserId { get; set; }
    }

    public class ContactAdditionalFieldModel : AdditionalFieldModel
    {
        public DomainId ContactId { get; set; }

        public DomainId FolderId { get; set; }

        public bool IsUserContactField { get; set; }
    }

    public class ContactModel : ModelObject<DomainId>
    {
        public List<ContactAdditionalFieldModel> AdditionalFields { get; set; }

        public List<AddressModel> Addresses { get; set; }

        public List<ContactModel> AlternateLanguageVersions { get; set; }

        public string Assistant { get; set; }

        public string CommonName { get; set; }

        public string CompanyName { get; set; }

        public ContactEntityTypeIndicator ContactEntityType { get; set; }

        public string ContactState { get; set; }

        public string CreateDateTime { get; set; }

        public DomainId CreateId { get; set; }

        public string Department { get; set; }

        public string DisplayName { get; set; }

        public List<ElectronicAddressModel> ElectronicAddresses { get; set; }

        public FirmContactExtendedModel FirmContactExtended { get; set; }

        public string FirstName { get; set; }

        public string FormerEmploymentDetails { get; set; }

        public bool? HasNotes { get; set; }

        public string JobTitle { get; set; }

        public string LastEditDateTime { get; set; }

        public DomainId LastEditId { get; set; }

        public string LastName { get; set; }

        public LocaleModel Locale { get; set; }

        public AddressModel MailingAddress { get; set; }

        public string MiddleName { get; set; }

        public List<NoteModel> Notes { get; set; }

        public DomainId ParentId { get; set; }

        public List<PhoneModel> Phones { get; set; }

        public ElectronicAddressModel PrimaryEmail { get; set; }

        public PhoneModel PrimaryPhone { get; set; }

        public string Salutation { get; set; }

        public string Suffix { get; set; }

        public UpdateActionIndicator UpdateAction { get; set; }

        public UserContactExtendedModel UserContactExtended { get; set; }

        public UserFirmScopeIndicator UserFirmScope { get; set; }

        internal ContactModel Copy()
        {
            return (ContactModel)MemberwiseClone();
        }
    }

    public class ElectronicAddressModel
    {
        public string AddressText { get; set; }

        public DomainId ContactId { get; set; }

        public string CreateDateTime { get; set; }

        public string CreateId { get; set; }

        public string Description { get; set; }

        public DomainId ExternalSystemId { get; set; }

        public DomainId ExternalSystemSourceId { get; set; }

        public DomainId FolderId { get; set; }

        public DomainId Id { get; set; }

        public bool IsExternalSystemManaged { get; set; }

        public bool IsGlobalElectronicAddress { get; set; }

        public bool IsSharedElectronicAddress { get; set; }

        public string LastEditDateTime { get; set; }

        public string LastEditId { get; set; }

        public string LocationType { get; set; }

        public DomainId LocationTypeId { get; set; }

        public DomainId OwningContactId { get; set; }

        public string Type { get; set; }

        public DomainId TypeId { get; set; }

        public UpdateActionIndicator UpdateAction { get; set; }

        public UserFirmScopeIndicator UserFirm { get; set; }
    }

    public class FirmContactExtendedModel
    {
        public DomainId AssociatedId { get; set; }

        public List<DomainId> CategoryIds { get; set; }

        public string CompanyCommonName { get; set; }

        public DomainId CompanyId { get; set; }

        public DomainId ContactCollectionId { get; set; }

        public string ContactManagementSystemId { get; set; }

        public string ContactManagementSystemSourceId { get; set; }

        public ContactVisibilityIndicator ContactVisibilityIndicator { get; set; }

        public DomainId ExternalSystemId { get; set; }

        public DomainId ExternalSystemSourceId { get; set; }

        public UserContactFieldVisibilityModel FieldVisibility { get; set; }

        public string FirmCompanyAlsoKnownAs { get; set; }

        public DomainId FirmCompanyId { get; set; }

        public string FirmCompanyMatchesUserCompany { get; set; }

        public string FirmCompanyName { get; set; }

        public List<FlagModel> Flags { get; set; }

        public bool IsExternalSystemManaged { get; set; }

        public MLVContactTypeIndicator MLVContactType { get; set; }

        public RelationshipModel MyKnowsRelationship { get; set; }

        public string ReceiveFirmContactUpdates { get; set; }

        public DomainId SourceFolderId { get; set; }

        public List<SponsorModel> Sponsors { get; set; }

        public UserContactStatus StatusFlag { get; set; }

        public string UserOtherAddress { get; set; }

        public string UserOtherEmail { get; set; }

        public string UserOtherPhone { get; set; }
    }

    public class FlagModel
    {
        public DomainId ContactId { get; set; }

        public FlagIndicator FlagIndicator { get; set; }

        public DomainId FolderId { get; set; }

        public bool IsFlagged { get; set; }

        public UpdateActionIndicator UpdateAction { get; set; }
    }

    public class LocaleModel
    {
        public string Code { get; set; }

        public DomainId Id { get; set; }

        public string Name { get; set; }
    }

    public class MailingAddressModel
    {
        public string Additional { get; set; }

        public DomainId AddressId { get; set; }

        public string City { get; set; }

        public DomainId ContactId { get; set; }

        public DomainId CountryId { get; set; }

        public string CountryName { get; set; }

        public string CreateDateTime { get; set; }

        public DomainId CreateId { get; set; }

        public string Description { get; set; }

        public DomainId ExternalSystemId { get; set; }

        public DomainId ExternalSystemSourceId { get; set; }

        public DomainId FolderId { get; set; }

        public List<MailingAddressModel> FolderSpecificMailingAddresses { get; set; }

        public string FormattedAddress { get; set; }

        public DomainId Id { get; set; }

        public bool? IsExternalSystemManaged { get; set; }

        public bool? IsGlobalAddress { get; set; }

        public bool? IsGlobalMailingAddress { get; set; }

        public bool? IsSharedAddress { get; set; }

        public string LastEditDateTime { get; set; }

        public DomainId LastEditId { get; set; }

        public string LocationType { get; set; }

        public DomainId LocationTypeId { get; set; }

        public DomainId MailingAddressFolderId { get; set; }

        public DomainId OwningContactId { get; set; }

        public string PostalCode { get; set; }

        public string State { get; set; }

        public string StateName { get; set; }

        public string Street { get; set; }

        public UpdateActionIndicator UpdateAction { get; set; }

        public UserFirmScopeIndicator UserFirm { get; set; }
    }

    public class NoteModel
    {
        public string Body { get; set; }

        public DomainId ContactId { get; set; }

        public string CreateDateTime { get; set; }

        public string CreateId { get; set; }

        public int ExternalSystemId { get; set; }

        public int ExternalSystemSourceId { get; set; }

        public DomainId FolderId { get; set; }

        public DomainId Id { get; set; }

        public bool IsExternalSystemManaged { get; set; }

        public bool IsUserContactNote { get; set; }

        public string LastEditDateTime { get; set; }

        public string LastEditId { get; set; }

        public UpdateActionIndicator UpdateAction { get; set; }
    }

    public class PhoneModel
    {
        public DomainId AssociatedAddressId { get; set; }

        public DomainId ContactId { get; set; }

        public string CreateDateTime { get; set; }

        public string CreateId { get; set; }

        public string Description { get; set; }

        public string Extension { get; set; }

        public DomainId ExternalSystemId { get; set; }

        public DomainId ExternalSystemSourceId { get; set; }

        public DomainId FolderId { get; set; }

        public DomainId Id { get; set; }

        public bool IsExternalSystemManaged { get; set; }

        public bool IsGlobalPhone { get; set; }

        public bool IsSharedPhone { get; set; }

        public string LastEditDateTime { get; set; }

        public string LastEditId { get; set; }

        public string LocationType { get; set; }

        public DomainId LocationTypeId { get; set; }

        public DomainId OwningContactId { get; set; }

        public string PhoneNumber { get; set; }

        public string Type { get; set; }

        public DomainId TypeId { get; set; }

        public UpdateActionIndicator UpdateAction { get; set; }

        public UserFirmScopeIndicator UserFirm { get; set; }
    }

    public class ProjectAdditionalFieldModel : AdditionalFieldModel
    {
        public DomainId ProjectId { get; set; }
    }




    public class ProjectMemberModel
    {
        public ContactModel Contact { get; set; }

        public string DisplayName { get; set; }

        public DomainId FirmContactId { get; set; }

        public string Id { get; set; }

        public bool IsProjectMemberActive { get; set; }

        public DomainId ProjectId { get; set; }

        public string ProjectName { get; set; }

        public string ProjectResponsibility { get; set; }

        public List<ProjectRoleModel> ProjectRoleTypes { get; set; }

        public List<ProjectRoleModel> ProjectRoles { get; set; }
    }


    public class ProjectRoleModel
    {
        public bool CanRemoveAllContacts { get; set; }

        public int? DisplayOrder { get; set; }

        public DomainId Id { get; set; }

        public bool? IsKey { get; set; }

        public bool? IsUniqueForProject { get; set; }

        public string Name { get; set; }

        public string PluralName { get; set; }

        public bool IsActive { get; set; }

        public bool IsSearchable { get; set; }

        public PersonCompanyAllowedIndicator PersonCompanyAllowed { get; set; }
    }


    public class RelationshipModel : ModelObject<DomainId>
    {
        public int CalculatedStrength { get; set; }

        public DomainId CalculatedStrengthLevelId { get; set; }

        public DomainId ContactId { get; set; }

        public DomainId ConverseRelationshipId { get; set; }

        public string CreateDateTime { get; set; }

        public string CreateId { get; set; }

        public string Description { get; set; }

        public DomainId ExternalSystemId1 { get; set; }

        public DomainId ExternalSystemId2 { get; set; }

        public DomainId ExternalSystemSourceId { get; set; }

        public bool IsExternalSystemManaged { get; set; }

        public bool IsFormer { get; set; }

        public bool IsPrivate { get; set; }

        public string LastEditDateTime { get; set; }

        public string LastEditId { get; set; }

        public int OriginatedBy { get; set; }

        public DomainId RelatedContactId { get; set; }

        public DomainId RelationshipTypeId { get; set; }

        public DomainId StrengthLevelId { get; set; }

        public UpdateActionIndicator UpdateAction { get; set; }
    }

    public class SponsorModel
    {
        public DomainId ContactId { get; set; }

        public string CreateDateTime { get; set; }

        public string CreateId { get; set; }

        public DomainId FolderId { get; set; }

        public DomainId Id { get; set; }

        public bool IsPrimary { get; set; }

        public string LastEditDateTime { get; set; }

        public string LastEditId { get; set; }

        public UpdateActionIndicator UpdateAction { get; set; }

        public DomainId UserId { get; set; }
    }


    public class UserAccountModel
    {
        public string AccountName { get; set; }

        public int ContactId { get; set; }

        public DomainId ContactSrcId { get; set; }

        public DomainId FirmContactId { get; set; }

        public string FirstName { get; set; }

        public short GraceLogins { get; set; }

        public bool? HasAccessToWindowsClient { get; set; }

        public bool? IsActiveAccount { get; set; }

        public bool? IsProfessional { get; set; }

        public string LastName { get; set; }

        public string Password { get; set; }

        /// <summary>Set by UserDirector.AddUser.</summary>
        public int UserId { get; set; }
    }

    public class UserAccountStatusModel
    {
        public UpdateActionIndicator ActionNeeded { get; set; }

        public ActiveIndicator StatusIndicator { get; set; }

        public string UserAccountName { get; set; }

        public DomainId UserId { get; set; }
    }

    public class UserContactCustomFieldModel
    {
        public string FieldId { get; set; }

        public string FieldValue { get; set; }
    }

    public class UserContactExtendedModel
    {
        public DomainId AssociatedId { get; set; }

        public List<DomainId> CategoryIds { get; set; }

        public DomainId ContactCollectionId { get; set; }

        public string ContactManagementSystemId { get; set; }

        public string ContactManagementSystemSourceId { get; set; }

        public ContactVisibilityIndicator ContactVisibilityIndicator { get; set; }

        public UserContactFieldVisibilityModel FieldVisibility { get; set; }

        public string FirmCompanyAlsoKnownAs { get; set; }

        public DomainId FirmCompanyId { get; set; }

        public bool? FirmCompanyMatchesUserCompany { get; set; }

        public string FirmCompanyName { get; set; }

        public bool? ReceiveFirmContactUpdates { get; set; }

        public UserContactStatus StatusFlag { get; set; }

        public AddressModel UserOtherAddress { get; set; }

        public ElectronicAddressModel UserOtherEmail { get; set; }

        public PhoneModel UserOtherPhone { get; set; }


    }

    public class UserContactFieldVisibilityModel
    {
        private readonly Dictionary<UserContactVisibleField, FieldVisibilityIndicator> m_Visibility = new Dictionary<UserContactVisibleField, FieldVisibilityIndicator>();

        public Dictionary<UserContactVisibleField, UpdateActionIndicator> UpdateActions { get; } = new Dictionary<UserContactVisibleField, UpdateActionIndicator>();

        public void SetVisibility(UserContactVisibleField field, FieldVisibilityIndicator visibility, UpdateActionIndicator updateAction)
        {
            m_Visibility[field] = visibility;
            UpdateActions[field] = updateAction;
        }

        public FieldVisibilityIndicator GetVisibility(UserContactVisibleField field)
        {
            FieldVisibilityIndicator visibility;
            return m_Visibility.TryGetValue(field, out visibility) ? visibility : default(FieldVisibilityIndicator);
        }
    }

    public class UserGroupAssociationModel
    {
        public AddRemoveActionIndicator AssociationAction { get; set; }

        public DomainId GroupId { get; set; }

        public string GroupName { get; set; }

        public string UserAccountName { get; set; }

        public DomainId UserId { get; set; }
    }

    public class UserProxyAssociationModel
    {
        public AddRemoveActionIndicator AssociationAction { get; set; }

        public string ProxyUserAccountName { get; set; }

        public DomainId ProxyUserId { get; set; }

        public string UserAccountName { get; set; }

        public DomainId UserId { get; set; }
    }

    /// <summary>What a contact change came to under data change management.</summary>
    public class DataChangeManagementResultModel
    {
        public DataChangeManagementResultIndicator ResultCode { get; set; }

        public DomainId ContactId { get; set; }
    }
}
