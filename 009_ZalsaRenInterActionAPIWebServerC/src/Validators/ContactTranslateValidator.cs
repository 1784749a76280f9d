/*
 * Checks a contact before translation. Validate picks one of two paths from the action and the
 * contact's UpdateAction. An edit with no update action, or with DoNothing, looks only at the firm
 * MyKnows relationship. Any other case requires entity type and user-firm scope, then checks firm
 * or user extended data according to that scope. Both paths then hand each address, phone,
 * electronic address, additional field and note to its own validator.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class ContactTranslateValidator : BaseTranslateValidator
    {
        /// <summary>
        /// actionContext is not null-checked, and its Action is read on every path.
        /// </summary>
        public void Validate(ContactData contact, ActionContext actionContext)
        {
            if (contact == null)
            {
                throw new MissingArgumentException { ArgumentName = "Contact" };
            }
            // UpdateAction is optional here. The second out value serves as the flag for an absent
            // action and steers the edit branch below.
            ValidateEnumeratedTypeArgument(contact.UpdateAction, "Contact.UpdateAction", RequiredIndicator.Optional, out UpdateActionIndicator updateActionIndicator, out bool updateActionMissing);
            // For example, Action Edit with UpdateAction DoNothing or absent takes this branch and
            // skips the entity type and scope checks. An Edit with any other update action, or an
            // Add, takes the else branch.
            if (actionContext.Action == ActionType.Edit
               && (updateActionMissing || updateActionIndicator == UpdateActionIndicator.DoNothing))
            {
                if (contact.FirmContactExtendedData != null
                    && contact.FirmContactExtendedData.MyKnowsRelationship != null)
                {
                    // This reads the relationship's own UpdateAction, which may differ from the
                    // contact's.
                    ValidateEnumeratedTypeArgument(contact.FirmContactExtendedData.MyKnowsRelationship.UpdateAction, "Contact.FirmContactExtendedData.MyKnowsRelationship.UpdateAction", RequiredIndicator.Optional, out UpdateActionIndicator firmMyKnowsUpdateActionIndicator, out _);
                    // Only a relationship whose own update action is something other than
                    // DoNothing gets the full RelationshipTranslateValidator check.
                    if (firmMyKnowsUpdateActionIndicator != UpdateActionIndicator.DoNothing)
                    {
                        var validator = new RelationshipTranslateValidator();
                        validator.Validate(contact.FirmContactExtendedData.MyKnowsRelationship, actionContext);
                    }
                }
            }
            else
            {
                // Both values are required on this path, so an Add is always rejected without an
                // entity type and a user-firm scope.
                ValidateEnumeratedTypeArgument<ContactEntityTypeIndicator>(contact.ContactEntityType, "Contact.ContactEntityType",
                    RequiredIndicator.Required);
                ValidateEnumeratedTypeArgument<UserFirmScopeIndicator>(contact.UserFirmScope, "Contact.UserFirmScope", RequiredIndicator.Required);
                // Parse runs only after the required check on the same UserFirmScope value has
                // returned.
                var userFirmScope = ExtensibleEnum<UserFirmScopeIndicator>.Parse(contact.UserFirmScope);
                // Scope Both satisfies both this test and the User test below, so a Both contact
                // has its firm and user extended data checked. Extended data that is absent is
                // skipped, not rejected.
                if (userFirmScope == UserFirmScopeIndicator.Firm || userFirmScope == UserFirmScopeIndicator.Both)
                {
                    if (contact.FirmContactExtendedData != null)
                    {
                        ValidateFirmContactExtendedData(contact, actionContext);
                    }
                }

                if (userFirmScope == UserFirmScopeIndicator.Both || userFirmScope == UserFirmScopeIndicator.User)
                {
                    if (contact.UserContactExtendedData != null)
                    {
                        ValidateUserContactExtendedData(contact, actionContext);
                    }
                }
            }

            // The child validators below receive a new context holding only Action and
            // DetailedAction. Notes get the caller's own actionContext instead.
            var detailedActionContext = new ActionContext { Action = actionContext.Action, DetailedAction = actionContext.DetailedAction };
            if (contact.Addresses != null)
            {
                var validator = new AddressTranslateValidator();
                // One validator instance per collection is reused for every item. A null
                // collection is skipped, and an empty one loops zero times.
                foreach (var current in contact.Addresses)
                {
                    validator.Validate(current, detailedActionContext);
                }
            }
            if (contact.Phones != null)
            {
                var validator = new PhoneTranslateValidator();
                foreach (var current in contact.Phones)
                {
                    validator.Validate(current, detailedActionContext);
                }
            }
            if (contact.ElectronicAddresses != null)
            {
                var validator = new ElectronicAddressTranslateValidator();
                foreach (var current2 in contact.ElectronicAddresses)
                {
                    validator.Validate(current2, detailedActionContext);
                }
            }
            if (contact.AdditionalFields != null)
            {
                var validator = new AdditionalFieldTranslateValidator();
                foreach (var current3 in contact.AdditionalFields)
                {
                    validator.Validate(current3, detailedActionContext);
                }
            }
            if (contact.Notes != null)
            {
                var validator = new NoteTranslateValidator();
                foreach (var current4 in contact.Notes)
                {
                    validator.Validate(current4, actionContext);
                }
            }
        }

        /// <summary>
        /// Cross-checks user visibility against user-firm scope, then the user field visibility
        /// entries and the additional fields' ids. Validate calls this only when
        /// UserContactExtendedData is non-null, and UserFirmScope is parsed again here rather than
        /// passed in.
        /// </summary>
        public void ValidateUserContactExtendedData(ContactData contact, ActionContext actionContext)
        {
            ValidateEnumeratedTypeArgument<ContactVisibilityIndicator>(contact.UserContactExtendedData.ContactVisibilityIndicator, "Contact.UserContactExtendedData.ContactVisibilityIndicator", RequiredIndicator.Required);
            var contactVisibilityIndicator = ExtensibleEnum<ContactVisibilityIndicator>.Parse(contact.UserContactExtendedData.ContactVisibilityIndicator);
            var userFirmScopeIndicator = ExtensibleEnum<UserFirmScopeIndicator>.Parse(contact.UserFirmScope);
            // For example, scope Both with any visibility other than Both is invalid. Scope User
            // with visibility Both is invalid only when DetailedAction is Add, so an edit can keep
            // that combination.
            if (userFirmScopeIndicator == UserFirmScopeIndicator.Both && contactVisibilityIndicator != ContactVisibilityIndicator.Both)
            {
                InvalidArgumentException.Throw("Contact.UserContactExtendedData.ContactVisibilityIndicator");
            }
            if (userFirmScopeIndicator == UserFirmScopeIndicator.User && contactVisibilityIndicator == ContactVisibilityIndicator.Both && actionContext.DetailedAction == DetailedActionType.Add)
            {
                InvalidArgumentException.Throw("Contact.UserContactExtendedData.ContactVisibilityIndicator");
            }
            // Status is optional and is checked under the name StatusFlag.
            ValidateEnumeratedTypeArgument<UserContactStatus>(contact.UserContactExtendedData.UserContactStatus, "Contact.UserContactExtendedData.StatusFlag", RequiredIndicator.Optional);
            if (contact.UserContactExtendedData.UserFieldVisibility != null)
            {
                // Each visibility entry needs a field and a visibility value, while its own
                // UpdateAction is optional.
                foreach (var current in contact.UserContactExtendedData.UserFieldVisibility)
                {
                    ValidateEnumeratedTypeArgument<UserContactVisibleField>(current.ContactField, "Contact.UserContactExtendedData.UserFieldVisibility.ContactField", RequiredIndicator.Required);
                    ValidateEnumeratedTypeArgument<FieldVisibilityIndicator>(current.VisibilityIndicator, "Contact.UserContactExtendedData.UserFieldVisibility.VisibilityIndicator", RequiredIndicator.Required);
                    ValidateEnumeratedTypeArgument<UpdateActionIndicator>(current.UpdateAction, "Contact.UserContactExtendedData.UserFieldVisibility.UpdateAction", RequiredIndicator.Optional);
                }
            }
            // These fields are also passed to AdditionalFieldTranslateValidator later in Validate,
            // so on the user path each one is checked twice.
            if (contact.AdditionalFields != null)
            {
                foreach (var current2 in contact.AdditionalFields)
                {
                    if (!string.IsNullOrEmpty(current2.ContactId))
                    {
                        ValidateDomainIdArgument(current2.ContactId, "AdditionalField.ContactId", Interface.Foundation.Common.DomainId.IdType.CompanyContactId, RequiredIndicator.Optional);
                    }
                    if (!string.IsNullOrEmpty(current2.DefinitionId))
                    {
                        // DefinitionId only has to parse as some DomainId. No id type is demanded,
                        // unlike for ContactId and FolderId.
                        var result = Interface.Foundation.Common.DomainId.TryParse(current2.DefinitionId, out _);
                        if (result == false)
                        {
                            InvalidArgumentException.Throw("AdditionalField.DefinitionId");
                        }
                    }
                    if (!string.IsNullOrEmpty(current2.FolderId))
                    {
                        ValidateDomainIdArgument(current2.FolderId, "AdditionalField.FolderId", Interface.Foundation.Common.DomainId.IdType.AddressBookId, RequiredIndicator.Optional);
                    }
                    if (current2.Values != null)
                    {
                        foreach (var current3 in current2.Values)
                        {
                            // Any action other than the exact strings Add and DoNothing, including
                            // null, needs a value Id that parses as a DomainId. The comparison is
                            // case-sensitive, so add in lower case also needs an Id.
                            if (current3.UpdateAction != "Add" && current3.UpdateAction != "DoNothing")
                            {
                                var result = Interface.Foundation.Common.DomainId.TryParse(current3.Id, out _);
                                if (result == false)
                                {
                                    InvalidArgumentException.Throw("AdditionalField.Value.Id");
                                }
                            }
                            if (!string.IsNullOrEmpty(current3.ExternalSystemId))
                            {
                                ValidateDomainIdArgument(current3.ExternalSystemId, "AdditionalField.Value.ExternalSystemId", Interface.Foundation.Common.DomainId.IdType.Id, RequiredIndicator.Optional);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks the firm-side ids and child objects. Validate calls this only when
        /// FirmContactExtendedData is non-null. Both ids are optional but must match their id types
        /// when given.
        /// </summary>
        public void ValidateFirmContactExtendedData(ContactData contact, ActionContext actionContext)
        {
            ValidateDomainIdArgument(contact.FirmContactExtendedData.SourceFolderId, "Contact.FirmContactExtendedData.SourceFolderId", Interface.Foundation.Common.DomainId.IdType.AddressBookId, RequiredIndicator.Optional);
            ValidateDomainIdArgument(contact.FirmContactExtendedData.CompanyId, "Contact.FirmContactExtendedData.CompanyId", Interface.Foundation.Common.DomainId.IdType.CompanyContactId, RequiredIndicator.Optional);
            // Unlike the edit path in Validate, this validates the relationship whatever its own
            // UpdateAction is.
            if (contact.FirmContactExtendedData.MyKnowsRelationship != null)
            {
                var validator = new RelationshipTranslateValidator();
                validator.Validate(contact.FirmContactExtendedData.MyKnowsRelationship, actionContext);
            }
            if (contact.FirmContactExtendedData.Sponsors != null)
            {
                // Sponsors and flags each get one validator instance, reused for every item and
                // given the caller's actionContext.
                var validator = new SponsorTranslateValidator();
                foreach (var current in contact.FirmContactExtendedData.Sponsors)
                {
                    validator.Validate(current, actionContext);
                }
            }
            if (contact.FirmContactExtendedData.Flags != null)
            {
                var validator = new FlagTranslateValidator();
                foreach (var current in contact.FirmContactExtendedData.Flags)
                {
                    validator.Validate(current, actionContext);
                }
            }
        }
    }
}
