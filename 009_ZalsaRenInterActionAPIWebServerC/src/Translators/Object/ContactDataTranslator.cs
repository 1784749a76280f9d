/*
 * Converts contacts in both directions between the transport contract (ContactData) and the domain
 * model (ContactModel), including the user-scoped and firm-scoped extended data attached to each.
 * Inbound, TranslateToModel builds a fresh model and hands it to PopulateModel, which parses
 * identifier strings into DomainId values and indicator strings through ExtensibleEnum.Parse. It
 * settles the contact's user/firm scope before translating addresses, phones and electronic
 * addresses, because each of those translators receives that scope. Outbound, TranslateToTransport
 * builds a fresh ContactData and PopulateTransport fills it, emitting only the extended block that
 * matches the model's scope. Child objects go to separate per-type translators that are created on
 * the spot.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{

    /// <summary>
    /// Declares no fields; every method creates the child translators it needs, so one instance
    /// keeps no state from call to call and PopulateModel or PopulateTransport can be called on any
    /// model or contract object in any order.
    /// </summary>
    public class ContactDataTranslator : AbstractDataTranslator, IModelToDataTranslator<ContactModel, ContactData>
    {

        /// <summary>
        /// Creates a model object containing the data from the data contract.
        /// </summary>
        /// <param name="contactData"></param>
        /// <returns></returns>
        public ContactModel TranslateToModel(ContactData contactData, ActionType actionContext)
        {
            ContactModel tempContact = new ContactModel();
            // The mapping itself lives in PopulateModel, so building a new model and refreshing an
            // existing one follow the same rules.
            this.PopulateModel(contactData, tempContact, actionContext);
            return tempContact;
        }

        /// <summary>
        /// Fills an existing model in place. A field is overwritten only where its branch runs, so
        /// a model passed in with values keeps any that the incoming data does not replace, such as
        /// collections whose incoming list is null.
        /// </summary>
        public void PopulateModel(ContactData contactData, ContactModel contactModel, ActionType actionContext)
        {
            // The id is checked only for null, not for an empty string, unlike CreateId,
            // LastEditId and ParentId below; it is parsed first so the scope logic further down
            // can read its class type.
            if (contactData.Id != null)
            {
                contactModel.Id = Interface.Foundation.Common.DomainId.Parse(contactData.Id);
            }

            // UpdateAction is assigned only for updates; in any other action context the model's
            // existing UpdateAction is left as it was and is not read below.
            if (actionContext == ActionType.Update)
            {
                // A missing or empty UpdateAction on an update becomes None, which switches off
                // the basic-field block that follows.
                if (string.IsNullOrEmpty(contactData.UpdateAction))
                {
                    contactModel.UpdateAction = UpdateActionIndicator.None;
                }
                else
                {
                    contactModel.UpdateAction = ExtensibleEnum<UpdateActionIndicator>.Parse(contactData.UpdateAction);
                }
            }

            // if this contact is an Action = Update and the UpdateAction is None, then don't update the basic contact fields ...that way all the data doesn't get cleared out
            bool isSavable = true;
            // Example: actionContext Update with UpdateAction "" gives None, so isSavable is false
            // and DisplayName, names, job fields and entity type keep their current model values,
            // while scope, locale, addresses, phones, notes and extended data below are still
            // translated.
            if ((actionContext == ActionType.Update) && (contactModel.UpdateAction == UpdateActionIndicator.None))
            {
                isSavable = false;
            }



            if (isSavable)
            {
            // These fields are copied as they are, nulls included, so a savable update with a null
            // DisplayName sets the model's DisplayName to null. GoesBy maps to CommonName and,
            // below, Title maps to Salutation.
            contactModel.DisplayName = contactData.DisplayName;
            contactModel.CommonName = contactData.GoesBy;
            contactModel.CompanyName = contactData.CompanyName;

            // Entity type, CreateId and LastEditId are replaced only when a non-empty string
            // arrives; otherwise the model keeps its current value.
            if (!string.IsNullOrEmpty(contactData.ContactEntityType))
            {
                contactModel.ContactEntityType = ExtensibleEnum<ContactEntityTypeIndicator>.Parse(contactData.ContactEntityType);
            }

            if (!string.IsNullOrEmpty(contactData.CreateId))
            {
                contactModel.CreateId = Interface.Foundation.Common.DomainId.Parse(contactData.CreateId);
            }

            if (!string.IsNullOrEmpty(contactData.LastEditId))
            {
                contactModel.LastEditId = Interface.Foundation.Common.DomainId.Parse(contactData.LastEditId);
            }


            contactModel.FirstName = contactData.FirstName;
            contactModel.MiddleName = contactData.MiddleName;
            contactModel.LastName = contactData.LastName;
            contactModel.Salutation = contactData.Title;
            contactModel.Suffix = contactData.Suffix;

            // These three are coalesced to an empty string, so after a savable pass the model
            // holds "" rather than null for job title, department and assistant name.
            contactModel.JobTitle = contactData.JobTitle ?? "";
            contactModel.Department = contactData.Department ?? "";
            contactModel.Assistant = contactData.AssistantName ?? "";

            contactModel.FormerEmploymentDetails = contactData.FormerEmploymentDetails;
            }
            



            // Scope has to be resolved before the address, phone and electronic address loops,
            // because each child translator receives contactModel.UserFirmScope. A non-null value
            // is parsed even when empty, since only null is tested here.
            if (contactData.UserFirmScope != null)
            {
                contactModel.UserFirmScope = ExtensibleEnum<UserFirmScopeIndicator>.Parse(contactData.UserFirmScope);
            }
            else
            {
                // no user firm scope is specified so let's look at the id to figure it out
                if (contactModel.Id != null && Interface.Foundation.Common.DomainId.DomainIdClassType.UserContact == contactModel.Id.ClassType)
                {
                    contactModel.UserFirmScope = UserFirmScopeIndicator.User;
                }
                else
                {
                    contactModel.UserFirmScope = UserFirmScopeIndicator.Firm;
                }
            }

            // ParentId is parsed only when non-empty; a missing value leaves the model's ParentId
            // as it was.
            if (!string.IsNullOrEmpty(contactData.ParentId))
            {
                contactModel.ParentId = Interface.Foundation.Common.DomainId.Parse(contactData.ParentId);
            }

            if (contactData.Locale != null)
            {
                // A LocaleDataTranslator is created only when a locale is present; a null locale
                // leaves the model's locale unchanged.
                LocaleDataTranslator localeTranslator = new LocaleDataTranslator();
                contactModel.Locale = localeTranslator.TranslateToModel(contactData.Locale);
            }

            // Collection rule used for every list below: a null incoming list leaves the model's
            // list untouched, while a non-null list, even an empty one, replaces it with a new
            // list holding one translated item per incoming item, in the same order.
            if (contactData.Addresses != null)
            {
                AddressDataTranslator addressTranslator = new AddressDataTranslator();
                contactModel.Addresses = new List<AddressModel>();

                foreach (AddressData data in contactData.Addresses)
                {
                    // Each address is tagged with the scope resolved above, so a user contact's
                    // addresses are translated with User and a firm contact's with Firm.
                    AddressModel addressModel = addressTranslator.TranslateToModel(data, contactModel.UserFirmScope);
                    contactModel.Addresses.Add(addressModel);
                }
            }

            if (contactData.Phones != null)
            {
                PhoneDataTranslator phoneTranslator = new PhoneDataTranslator();
                contactModel.Phones = new List<PhoneModel>();

                foreach (PhoneData data in contactData.Phones)
                {
                    PhoneModel phoneModel = phoneTranslator.TranslateToModel(data, contactModel.UserFirmScope);
                    contactModel.Phones.Add(phoneModel);
                }
            }

            if (contactData.ElectronicAddresses != null)
            {
                ElectronicAddressDataTranslator electronicAddressTranslator = new ElectronicAddressDataTranslator();
                contactModel.ElectronicAddresses = new List<ElectronicAddressModel>();

                foreach (ElectronicAddressData data in contactData.ElectronicAddresses)
                {
                    ElectronicAddressModel electronicAddressModel = electronicAddressTranslator.TranslateToModel(data, contactModel.UserFirmScope);
                    contactModel.ElectronicAddresses.Add(electronicAddressModel);
                }
            }


            //Sometimes user side requests HasAdditionalFields and sometimes they specify AdditionalFields
            if (contactData.AdditionalFields != null)
            {
                // Additional fields and notes are translated without a scope argument, unlike
                // addresses, phones and electronic addresses.
                contactModel.AdditionalFields = new List<ContactAdditionalFieldModel>();
                ContactAdditionalFieldDataTranslator additionalFieldTranslator = new ContactAdditionalFieldDataTranslator();

                foreach (ContactAdditionalFieldData data in contactData.AdditionalFields)
                {
                    ContactAdditionalFieldModel additionalFieldModel = additionalFieldTranslator.TranslateToModel(data);
                    contactModel.AdditionalFields.Add(additionalFieldModel);
                }
            }


            if (contactData.Notes != null)
            {
                contactModel.Notes = new List<NoteModel>();
                NoteDataTranslator noteTranslator = new NoteDataTranslator();

                foreach (NoteData data in contactData.Notes)
                {
                    NoteModel noteModel = noteTranslator.TranslateToModel(data);
                    contactModel.Notes.Add(noteModel);
                }
            }

            // This call resolves to the single-argument UserContactExtendedData overload below,
            // which takes no action context.
            if (contactData.UserContactExtendedData != null)
            {
                contactModel.UserContactExtended = TranslateToModel(contactData.UserContactExtendedData);
            }

            // Both extended blocks are translated whenever present, whatever the resolved scope;
            // the firm block also receives the action context so its relationship translation can
            // depend on it.
            if (contactData.FirmContactExtendedData != null)
            {
                contactModel.FirmContactExtended = TranslateToModel(contactData.FirmContactExtendedData, actionContext);
            }
        }

        /// <summary>
        /// Creates a UserContactExtended model from the transport object provided
        /// </summary>
        /// <param name="userContactData">The transport object with the data</param>
        /// <returns>The domain model w/ data translated from the transport object</returns>
        public UserContactExtendedModel TranslateToModel(UserContactExtendedData userContactData)
        {
            // Builds a new model each time, so anything absent from the transport object stays at
            // the model's defaults rather than at earlier values.
            var model = new UserContactExtendedModel();

            // Identifier and indicator strings are parsed only when non-empty; null or "" leaves
            // the model default.
            if (!string.IsNullOrEmpty(userContactData.AssociatedId))
            {
                model.AssociatedId = Interface.Foundation.Common.DomainId.Parse(userContactData.AssociatedId);
            }

            if (!string.IsNullOrEmpty(userContactData.ContactCollectionId))
            {
                model.ContactCollectionId = Interface.Foundation.Common.DomainId.Parse(userContactData.ContactCollectionId);
            }

            if (!string.IsNullOrEmpty(userContactData.ContactVisibilityIndicator))
            {
                model.ContactVisibilityIndicator = ExtensibleEnum<ContactVisibilityIndicator>.Parse(userContactData.ContactVisibilityIndicator);
            }

            //translate the trans visibility object to a model object
            if (userContactData.UserFieldVisibility != null)
            {
                // Delegates to the visibility-list overload below, which turns each transport
                // entry into a SetVisibility call on a fresh visibility model.
                model.FieldVisibility = TranslateToModel(userContactData.UserFieldVisibility);
            }

            if (!string.IsNullOrEmpty(userContactData.UserContactStatus))
            {
                model.StatusFlag = ExtensibleEnum<UserContactStatus>.Parse(userContactData.UserContactStatus);
            }

            // The flag is nullable on transport; only an explicit true or false is copied,
            // otherwise the model keeps its default.
            if (userContactData.ReceiveFirmContactUpdates.HasValue)
            {
                model.ReceiveFirmContactUpdates = userContactData.ReceiveFirmContactUpdates.Value;
            }

            if (userContactData.UserOtherAddress != null)
            {
                var translator = new AddressDataTranslator();
                // The user's extra address, phone and email are always translated with User scope,
                // independent of the contact's resolved UserFirmScope.
                model.UserOtherAddress = translator.TranslateToModel(userContactData.UserOtherAddress, UserFirmScopeIndicator.User);
            }

            if (userContactData.UserOtherPhone != null)
            {
                var translator = new PhoneDataTranslator();
                model.UserOtherPhone = translator.TranslateToModel(userContactData.UserOtherPhone, UserFirmScopeIndicator.User);
            }

            if (userContactData.UserOtherEmail != null)
            {
                var translator = new ElectronicAddressDataTranslator();
                model.UserOtherEmail = translator.TranslateToModel(userContactData.UserOtherEmail, UserFirmScopeIndicator.User);
            }

            if (userContactData.CategoryIds != null)
            {
                // Every category id string is parsed into a DomainId, keeping list order; an empty
                // list gives an empty list.
                model.CategoryIds = userContactData.CategoryIds.Select(categoryId => Interface.Foundation.Common.DomainId.Parse(categoryId)).ToList();
            }

            if (userContactData.FirmCompanyId != null)
            {
                // Only null is tested here, so an empty FirmCompanyId string still reaches
                // DomainId.Parse.
                model.FirmCompanyId = Interface.Foundation.Common.DomainId.Parse(userContactData.FirmCompanyId);
            }

            // not translating user custom fields (in or out)... not currently handled on the way in...out goes through FirmContactAdapter
            model.ContactManagementSystemId = userContactData.ContactManagementSystemId;
            // The contact management system identifiers are copied as plain values with no
            // parsing.
            model.ContactManagementSystemSourceId = userContactData.ContactManagementSystemSourceId;
            return model;
        }

        /// <summary>
        /// Callers must pass a non-null list, because foreach would fail on null; the only call in
        /// this class checks for null first.
        /// </summary>
        public UserContactFieldVisibilityModel TranslateToModel(List<UserContactFieldVisibilityData> visibilityList)
        {
            var model = new UserContactFieldVisibilityModel();
            foreach (UserContactFieldVisibilityData visibility in visibilityList)
            {
                // Field and visibility level are parsed with no empty check, unlike UpdateAction
                // just below.
                var contactField = ExtensibleEnum<UserContactVisibleField>.Parse(visibility.ContactField);
                var visibilityLevel = ExtensibleEnum<FieldVisibilityIndicator>.Parse(visibility.VisibilityIndicator);
                // An entry without an update action is recorded with None.
                var updateAction = UpdateActionIndicator.None;
                if (!string.IsNullOrEmpty(visibility.UpdateAction))
                {
                    updateAction = ExtensibleEnum<UpdateActionIndicator>.Parse(visibility.UpdateAction);
                }
                // Entries are applied one at a time in list order; how repeated fields are
                // combined is decided by SetVisibility.
                model.SetVisibility(contactField, visibilityLevel, updateAction);
            }
            return model;
        }

        /// <summary>
        /// Creates a FirmContactExtended model from the transport object provided
        /// </summary>
        /// <param name="firmContactData">The transport object with the data</param>
        /// <returns>The domain model w/ data translated from the transport object</returns>
        public FirmContactExtendedModel TranslateToModel(FirmContactExtendedData firmContactData, ActionType actionContext)
        {
            var model = new FirmContactExtendedModel();

            // CompanyAlsoKnownAs on transport becomes CompanyCommonName on the model, the reverse
            // of the outbound mapping.
            model.CompanyCommonName = firmContactData.CompanyAlsoKnownAs;

            if (!string.IsNullOrEmpty(firmContactData.CompanyId))
            {
                model.CompanyId = Interface.Foundation.Common.DomainId.Parse(firmContactData.CompanyId);
            }

            if (!string.IsNullOrEmpty(firmContactData.SourceFolderId))
            {
                model.SourceFolderId = Interface.Foundation.Common.DomainId.Parse(firmContactData.SourceFolderId);
            }

            // Copied without a null check, so the model always takes the transport's value.
            model.IsExternalSystemManaged = firmContactData.IsExternalSystemManaged;

            if (!string.IsNullOrEmpty(firmContactData.ExternalSystemId))
            {
                model.ExternalSystemId = Interface.Foundation.Common.DomainId.Parse(firmContactData.ExternalSystemId);
            }

            if (!string.IsNullOrEmpty(firmContactData.ExternalSystemSourceId))
            {
                model.ExternalSystemSourceId = Interface.Foundation.Common.DomainId.Parse(firmContactData.ExternalSystemSourceId);
            }

            if (firmContactData.MyKnowsRelationship != null)
            {
                RelationshipDataTranslator translator = new RelationshipDataTranslator();

                // The action context is passed through so the relationship translator can treat
                // updates differently from other actions.
                model.MyKnowsRelationship = translator.TranslateToModel(firmContactData.MyKnowsRelationship, actionContext);
            }

            if (firmContactData.Sponsors != null)
            {
                SponsorDataTranslator sponsorTranslator = new SponsorDataTranslator();

                // Sponsors and flags are converted by their translators' list methods, not by
                // loops in this class.
                model.Sponsors = sponsorTranslator.TranslateToModelList(firmContactData.Sponsors);
            }

            if (firmContactData.Flags != null)
            {
                FlagDataTranslator flagTranslator = new FlagDataTranslator();

                model.Flags = flagTranslator.TranslateToModelList(firmContactData.Flags);
            }

            // MLVContactType starts as None, so a missing or empty transport value still leaves a
            // defined indicator on the model.
            model.MLVContactType = MLVContactTypeIndicator.None;

            if (!string.IsNullOrEmpty(firmContactData.MLVContactType))
            {
                model.MLVContactType = ExtensibleEnum<MLVContactTypeIndicator>.Parse(firmContactData.MLVContactType);
            }

            return model;
        }

        /// <summary>
        /// Creates a data contract object from the contact model.
        /// </summary>
        /// <param name="contactModel"></param>
        /// <returns></returns>
        public ContactData TranslateToTransport(ContactModel contactModel)
        {
            // Building a new contract object and then populating it keeps creation and refresh on
            // the same mapping.
            ContactData contactData = new ContactData();
            this.PopulateTransport(contactModel, contactData);
            return contactData;
        }

        public void PopulateTransport(ContactModel contactModel, ContactData contactData)
        {
            // Only the extended block that matches the scope is emitted: Firm emits the firm
            // block, User emits the user block, and any other scope value emits neither, even when
            // the model carries both.
            if (contactModel.UserFirmScope == UserFirmScopeIndicator.Firm)
            {
                contactData.FirmContactExtendedData = TranslateToTransport(contactModel.FirmContactExtended);
            }
            else if (contactModel.UserFirmScope == UserFirmScopeIndicator.User)
            {
                contactData.UserContactExtendedData = TranslateToTransport(contactModel.UserContactExtended);
            }

            // Identifiers are converted with ToString only when present, leaving the transport
            // field unset otherwise.
            if (contactModel.Id != null)
            {
                contactData.Id = contactModel.Id.ToString();
            }

            // Plain text fields are copied as they are, nulls included; CommonName goes out as
            // GoesBy and Salutation as Title.
            contactData.DisplayName = contactModel.DisplayName;
            contactData.GoesBy = contactModel.CommonName;
            contactData.CompanyName = contactModel.CompanyName;
            contactData.Suffix = contactModel.Suffix;
            contactData.Title = contactModel.Salutation;

            // The entity type is always written as its string form, with no presence check.
            contactData.ContactEntityType = contactModel.ContactEntityType.ToString();

            // Timestamps are sent as strings; their format is whatever ToString on the model's
            // value produces.
            if (contactModel.CreateDateTime != null)
            {
                contactData.CreateDateTime = contactModel.CreateDateTime.ToString();
            }

            if (contactModel.LastEditDateTime != null)
            {
                contactData.LastEditDateTime = contactModel.LastEditDateTime.ToString();
            }

            if (contactModel.CreateId != null)
            {
                contactData.CreateId = contactModel.CreateId.ToString();
            }

            if (contactModel.LastEditId != null)
            {
                contactData.LastEditId = contactModel.LastEditId.ToString();
            }

            // Name and job fields are written only when non-empty. Example: a model JobTitle of
            // "", which PopulateModel produces from a null input, leaves the transport JobTitle
            // unset instead of sending an empty string.
            if (!string.IsNullOrEmpty(contactModel.FirstName))
            {
                contactData.FirstName = contactModel.FirstName;
            }

            if (!string.IsNullOrEmpty(contactModel.MiddleName))
            {
                contactData.MiddleName = contactModel.MiddleName;
            }

            if (!string.IsNullOrEmpty(contactModel.LastName))
            {
                contactData.LastName = contactModel.LastName;
            }

            if (!string.IsNullOrEmpty(contactModel.JobTitle))
            {
                contactData.JobTitle = contactModel.JobTitle;
            }

            if (!string.IsNullOrEmpty(contactModel.Department))
            {
                contactData.Department = contactModel.Department;
            }

            if (!string.IsNullOrEmpty(contactModel.Assistant))
            {
                contactData.AssistantName = contactModel.Assistant;
            }

            if (contactModel.ParentId != null)
            {
                contactData.ParentId = contactModel.ParentId.ToString();
            }

            if (contactModel.Locale != null)
            {
                // A locale translator is created only when the model has a locale.
                LocaleDataTranslator localeTranslator = new LocaleDataTranslator();
                contactData.Locale = localeTranslator.TranslateToTransport(contactModel.Locale);
            }

            //Populate the alternate language versions
            if (contactModel.AlternateLanguageVersions != null && contactModel.AlternateLanguageVersions.Any())
            {
                // Alternate language versions are sent only when the list exists and has at least
                // one item, so an empty list leaves the transport list null, unlike the other
                // collections below.
                contactData.AlternateLanguageVersions = new List<ContactData>();
                foreach (ContactModel alternateModel in contactModel.AlternateLanguageVersions)
                {
                    // Each alternate goes through TranslateToTransport recursively, so alternates
                    // get the same scope-dependent extended block and can include alternates of
                    // their own.
                    contactData.AlternateLanguageVersions.Add(TranslateToTransport(alternateModel));
                }
            }


            // Lists follow the inbound rule in reverse: a null model list leaves the transport
            // list unset, a non-null list, even empty, gives a new transport list in the same
            // order.
            if (contactModel.Addresses != null)
            {
                AddressDataTranslator addressTranslator = new AddressDataTranslator();
                contactData.Addresses = new List<AddressData>();

                foreach (AddressModel model in contactModel.Addresses)
                {
                    AddressData addressData = addressTranslator.TranslateToTransport(model);
                    contactData.Addresses.Add(addressData);
                }
            }

            if (contactModel.Phones != null)
            {
                PhoneDataTranslator phoneTranslator = new PhoneDataTranslator();
                contactData.Phones = new List<PhoneData>();

                foreach (PhoneModel model in contactModel.Phones)
                {
                    PhoneData phoneData = phoneTranslator.TranslateToTransport(model);
                    contactData.Phones.Add(phoneData);
                }
            }

            if (contactModel.ElectronicAddresses != null)
            {
                ElectronicAddressDataTranslator electronicAddressTranslator = new ElectronicAddressDataTranslator();
                contactData.ElectronicAddresses = new List<ElectronicAddressData>();

                foreach (ElectronicAddressModel model in contactModel.ElectronicAddresses)
                {
                    ElectronicAddressData electronicAddressData = electronicAddressTranslator.TranslateToTransport(model);
                    contactData.ElectronicAddresses.Add(electronicAddressData);
                }
            }

            if (contactModel.AdditionalFields != null)
            {
                contactData.AdditionalFields = new List<ContactAdditionalFieldData>();
                ContactAdditionalFieldDataTranslator additionalFieldTranslator = new ContactAdditionalFieldDataTranslator();

                foreach (ContactAdditionalFieldModel additionalFieldModel in contactModel.AdditionalFields)
                {
                    ContactAdditionalFieldData additionalFieldData = additionalFieldTranslator.TranslateToTransport(additionalFieldModel);
                    contactData.AdditionalFields.Add(additionalFieldData);
                }
            }

            // Scope and update action are always written as strings, so the receiver can tell
            // which extended block to expect.
            contactData.UserFirmScope = contactModel.UserFirmScope.ToString();
            contactData.UpdateAction = contactModel.UpdateAction.ToString();

            // Primary email, primary phone and mailing address are single objects translated
            // separately from the full collections above.
            if (contactModel.PrimaryEmail != null)
            {
                ElectronicAddressDataTranslator electronicAddressTranslator = new ElectronicAddressDataTranslator();
                contactData.PrimaryEmail = electronicAddressTranslator.TranslateToTransport(contactModel.PrimaryEmail);
            }

            if (contactModel.PrimaryPhone != null)
            {
                PhoneDataTranslator phoneTranslator = new PhoneDataTranslator();
                contactData.PrimaryPhone = phoneTranslator.TranslateToTransport(contactModel.PrimaryPhone);
            }

            if (contactModel.MailingAddress != null)
            {
                AddressDataTranslator addressTranslator = new AddressDataTranslator();
                contactData.MailingAddress = addressTranslator.TranslateToTransport(contactModel.MailingAddress);
            }

            // The contact state is written as a string only when the model has one.
            if (contactModel.ContactState != null)
            {
                contactData.ContactState = contactModel.ContactState.ToString();
            }

            if (contactModel.AdditionalFields != null)
            {
                ContactAdditionalFieldDataTranslator additionalFieldTranslator = new ContactAdditionalFieldDataTranslator();

                contactData.AdditionalFields = new List<ContactAdditionalFieldData>();

                foreach (ContactAdditionalFieldModel additionalFieldModel in contactModel.AdditionalFields)
                {
                    ContactAdditionalFieldData additionalFieldData = additionalFieldTranslator.TranslateToTransport(additionalFieldModel);
                    contactData.AdditionalFields.Add(additionalFieldData);
                }
            }

            // HasNotes is copied separately from the Notes list, so the flag can reach the client
            // even when no notes are attached.
            contactData.HasNotes = contactModel.HasNotes;

            if (contactModel.Notes != null)
            {
                NoteDataTranslator noteTranslator = new NoteDataTranslator();
                contactData.Notes = new List<NoteData>();

                foreach (NoteModel noteModel in contactModel.Notes)
                {
                    NoteData noteData = noteTranslator.TranslateToTransport(noteModel);
                    contactData.Notes.Add(noteData);
                }
            }
        }

        /// <summary>
        /// Translates the Firm Contact Extended Model into the Transport object
        /// </summary>
        /// <param name="model">The Firm Contact Extended data model</param>
        /// <returns>The firm contact extended data translated from the model or null if the model is null.</returns>
        private FirmContactExtendedData TranslateToTransport(FirmContactExtendedModel model)
        {
            // Stays null for a null model, so a firm contact with no extended data sends no firm
            // block.
            FirmContactExtendedData firmContactData = null;

            if (null != model)
            {
                firmContactData = new FirmContactExtendedData();

                if (model.SourceFolderId != null)
                {
                    // Each identifier is written only when set; the remaining plain fields are
                    // copied unconditionally.
                    firmContactData.SourceFolderId = model.SourceFolderId.ToString();
                }

                if (model.CompanyId != null)
                {
                    firmContactData.CompanyId = model.CompanyId.ToString();
                }

                // CompanyCommonName goes out as CompanyAlsoKnownAs, mirroring the inbound mapping.
                firmContactData.CompanyAlsoKnownAs = model.CompanyCommonName;
                firmContactData.IsExternalSystemManaged = model.IsExternalSystemManaged;

                if (model.ExternalSystemId != null)
                {
                    firmContactData.ExternalSystemId = model.ExternalSystemId.ToString();
                }

                if (model.ExternalSystemSourceId != null)
                {
                    firmContactData.ExternalSystemSourceId = model.ExternalSystemSourceId.ToString();
                }

                if (model.MyKnowsRelationship != null)
                {
                    RelationshipDataTranslator translator = new RelationshipDataTranslator();

                    firmContactData.MyKnowsRelationship = translator.TranslateToTransport(model.MyKnowsRelationship);
                }

                if (model.Sponsors != null)
                {
                    SponsorDataTranslator sponsorTranslator = new SponsorDataTranslator();

                    // Sponsors and flags use the translators' generic list methods, with model and
                    // transport types given explicitly.
                    firmContactData.Sponsors = sponsorTranslator.TranslateToTransportList<SponsorModel, SponsorData>(model.Sponsors);
                }

                if (model.Flags != null)
                {
                    FlagDataTranslator flagTranslator = new FlagDataTranslator();

                    firmContactData.Flags = flagTranslator.TranslateToTransportList<FlagModel, FlagData>(model.Flags);
                }

                // The MLV contact type is always written as a string; inbound translation sets it
                // to None when absent.
                firmContactData.MLVContactType = model.MLVContactType.ToString();
            }

            return firmContactData;
        }

        /// <summary>
        /// Translates the UserContactExtended model to a transport object.  Careful of the circular references in the model.
        /// </summary>
        /// <param name="model">The UserContactExtended model to translate.</param>
        /// <returns>The transport object or null if the model is null.</returns>
        private UserContactExtendedData TranslateToTransport(UserContactExtendedModel model)
        {
            // Stays null for a null model, so a user contact with no extended data sends no user
            // block.
            UserContactExtendedData userContactData = null;

            if (null != model)
            {
                userContactData = new UserContactExtendedData();

                if (model.AssociatedId != null)
                {
                    userContactData.AssociatedId = model.AssociatedId.ToString();
                }
                if (model.ContactCollectionId != null)
                {
                    userContactData.ContactCollectionId = model.ContactCollectionId.ToString();
                }
                // Visibility indicator and status flag are always written as their string forms.
                userContactData.ContactVisibilityIndicator = model.ContactVisibilityIndicator.ToString();
                // The visibility overload returns null for a null visibility model, so this
                // assignment needs no check of its own.
                userContactData.UserFieldVisibility = TranslateToTransport(model.FieldVisibility);
                userContactData.UserContactStatus = model.StatusFlag.ToString();
                userContactData.ReceiveFirmContactUpdates = model.ReceiveFirmContactUpdates;
                // FirmCompanyName, FirmCompanyAlsoKnownAs and FirmCompanyMatchesUserCompany are
                // written here but are not read by the inbound TranslateToModel in this class.
                userContactData.FirmCompanyId = (model.FirmCompanyId != null) ? model.FirmCompanyId.ToString() : null;
                userContactData.FirmCompanyName = model.FirmCompanyName;
                userContactData.FirmCompanyAlsoKnownAs = model.FirmCompanyAlsoKnownAs;
                userContactData.FirmCompanyMatchesUserCompany = model.FirmCompanyMatchesUserCompany;
                // The user's extra address, phone and email each get their own translator only
                // when present.
                if (model.UserOtherAddress != null)
                {
                    var translator = new AddressDataTranslator();
                    userContactData.UserOtherAddress = translator.TranslateToTransport(model.UserOtherAddress);
                }

                if (model.UserOtherPhone != null)
                {
                    var translator = new PhoneDataTranslator();
                    userContactData.UserOtherPhone = translator.TranslateToTransport(model.UserOtherPhone);
                }

                if (model.UserOtherEmail != null)
                {
                    var translator = new ElectronicAddressDataTranslator();
                    userContactData.UserOtherEmail = translator.TranslateToTransport(model.UserOtherEmail);
                }

                if (model.CategoryIds != null)
                {
                    // Category ids are turned back into strings in list order, mirroring the
                    // parsing done inbound.
                    userContactData.CategoryIds = model.CategoryIds.Select(categoryId => categoryId.ToString()).ToList();
                }
                // The contact management system identifiers go out as plain values, as they came
                // in.
                userContactData.ContactManagementSystemId = model.ContactManagementSystemId;
                userContactData.ContactManagementSystemSourceId = model.ContactManagementSystemSourceId;
            }

            return userContactData;
        }


        /// <summary>
        /// Translates the model fields into transport fields.  If the input is null, null will be returned.
        /// </summary>
        /// <param name="modelFields">The model fields to translate.</param>
        /// <returns>The transport object, or null if the input is null.</returns>
        private List<UserContactCustomFieldData> TranslateToTransport(Dictionary<Interface.Foundation.Common.DomainId, UserContactCustomFieldModel> modelFields)
        {
            // Returns null rather than an empty list when there is no dictionary.
            if (null == modelFields)
            {
                return null;
            }

            List<UserContactCustomFieldData> transportList = new List<UserContactCustomFieldData>();
            UserContactCustomFieldData transportField;

            // Only the dictionary's values are translated; each output entry takes its id from the
            // value's own FieldId, not from the dictionary key, and output order follows
            // dictionary enumeration.
            foreach (UserContactCustomFieldModel modelField in modelFields.Values)
            {
                transportField = TranslateToTransport(modelField);
                transportList.Add(transportField);
            }
            return transportList;
        }

        /// <summary>
        /// Translates the model field into transport field.
        /// </summary>
        /// <param name="modelField">The model field to translate.</param>
        /// <returns>The transport object.</returns>
        private UserContactCustomFieldData TranslateToTransport(UserContactCustomFieldModel modelField)
        {
            // Both the field id and the value are sent as their ToString forms.
            return new UserContactCustomFieldData { FieldId = modelField.FieldId.ToString(), FieldValue = modelField.FieldValue.ToString() };
        }


        /// <summary>
        /// Translates the user field visibility model into the transport object.
        /// </summary>
        /// <param name="visibilityModel">The user field visibility model, if null then null will be returned.</param>
        /// <returns>The transport object, translated from the model.</returns>
        private List<UserContactFieldVisibilityData> TranslateToTransport(UserContactFieldVisibilityModel visibilityModel)
        {
            // Returns null rather than an empty list when there is no visibility model.
            if (null == visibilityModel)
            {
                return null;
            }

            var transportList = new List<UserContactFieldVisibilityData>();
            UserContactFieldVisibilityData transportVisibility;

            // Emits exactly one entry per value of UserContactVisibleField, in the order
            // Enum.GetValues returns, so every field is listed whether or not it was set on the
            // model.
            foreach (UserContactVisibleField field in Enum.GetValues(typeof(UserContactVisibleField)))
            {
                transportVisibility = new UserContactFieldVisibilityData();
                transportVisibility.ContactField = field.ToString();
                // Only the field and its visibility level are written; the UpdateAction read on
                // the way in is not sent back out.
                FieldVisibilityIndicator visibility = visibilityModel.GetVisibility(field);
                transportVisibility.VisibilityIndicator = visibility.ToString();
                transportList.Add(transportVisibility);
            }
            return transportList;
        }

    }
}
