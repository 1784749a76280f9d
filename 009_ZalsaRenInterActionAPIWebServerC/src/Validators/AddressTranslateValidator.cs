/*
 * Checks one address and its folder-specific mailing entries, using the action context. The
 * address's UpdateAction decides whether anything is checked: None ends the check early. Otherwise
 * the ids are checked, and a location type or a location type id must be present. Each mailing
 * entry is then checked against the context. Under AddContact any mailing entry is rejected, and
 * under UpsertContactFolderSpecificMailingAddress the entries get no further checks here. In other
 * contexts each entry needs a contact id, a non-global folder id and, unless it is being deleted,
 * an address id.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    using ZalsaRen.InterAction.API.Common;
    using ZalsaRen.InterAction.API.Common.Enumeration;
    using ZalsaRen.InterAction.API.Core.Exceptions;
    using ZalsaRen.InterAction.API.Core.Models;
    using ZalsaRen.InterAction.API.Core.Validators;
    using ZalsaRen.InterAction.API.Transport.Objects;

    using Interface.Foundation.Common;

    /// <summary>
    /// AddressTranslateValidator
    /// </summary>
    public class AddressTranslateValidator : BaseTranslateValidator
    {
        /// <summary>
        /// Validate.
        /// </summary>
        /// <param name="address">
        /// The address to validate.
        /// </param>
        /// <param name="actionContext">
        /// The action Context.
        /// </param>
        public void Validate(AddressData address, ActionContext actionContext)
        {
            UpdateActionIndicator actionIndicator = UpdateActionIndicator.None;
            bool typeIsValid;
            // UpdateAction is Optional. Whatever the parsed indicator is, None stops all further
            // checks on this address.
            this.ValidateEnumeratedTypeArgument(address.UpdateAction, "Address.UpdateAction", RequiredIndicator.Optional, out actionIndicator, out typeIsValid);
            if (actionIndicator == UpdateActionIndicator.None)
            {
                return;
            }
            
            this.ValidateDomainIdArgument(address.OwningContactId, "Address.OwningContactId", DomainId.IdType.Firm, RequiredIndicator.Optional);
            this.ValidateDomainIdArgument(address.ContactId, "Address.ContactId", DomainId.IdType.Firm, RequiredIndicator.Optional);
            this.ValidateDomainIdArgument(address.Id, "Address.Id", DomainId.IdType.SystemRecord, RequiredIndicator.Optional);

            // Either field is enough. Example: LocationType set and LocationTypeId empty passes,
            // but both empty throws.
            bool hasLocationType = !string.IsNullOrEmpty(address.LocationType);
            bool hasLocationTypeId = !string.IsNullOrEmpty(address.LocationTypeId);

            if (!hasLocationType && !hasLocationTypeId)
            {
                MissingArgumentException.Throw("Contact.Address.LocationType/LocationTypeId");
            }

            // The location type id is Optional here, so an address that gives only LocationType
            // passes this check.
            this.ValidateDomainIdArgument(address.LocationTypeId, "Address.LocationTypeId", DomainId.IdType.Backoffice, RequiredIndicator.Optional);
            this.ValidateDomainIdArgument(address.CountryId, "Address.CountryId", DomainId.IdType.Backoffice, RequiredIndicator.Optional);
            this.ValidateDomainIdArgument(address.OwningContactId, "Address.OwningContactId", DomainId.IdType.Firm, RequiredIndicator.Optional);
            this.ValidateDomainIdArgument(address.ContactId, "Address.ContactId", DomainId.IdType.Firm, RequiredIndicator.Optional);

            // A null mailing list skips all the mailing checks.
            if (address.FolderSpecificMailingAddresses != null)
            {
                UpdateActionIndicator mailingActionIndicator;
                bool mailingTypeIsValid;

                foreach (var creation in address.FolderSpecificMailingAddresses)
                {
                    // Each mailing entry's own UpdateAction is validated.
                    this.ValidateEnumeratedTypeArgument(creation.UpdateAction, "Address.MailingAddress.UpdateAction", RequiredIndicator.Required, out mailingActionIndicator, out mailingTypeIsValid);

                    // An entry goes on unless the context is Update and the entry's action is
                    // None. Example: Update with None is skipped, while Update with Delete goes
                    // on.
                    if (actionContext.DetailedAction != DetailedActionType.Update || mailingActionIndicator != UpdateActionIndicator.None)
                    {
                        // In an upsert context, entries get no further checks past their
                        // UpdateAction.
                        if (actionContext.DetailedAction != DetailedActionType.UpsertContactFolderSpecificMailingAddress)
                        {
                            // Contact CRUD, adding folder-specific mailing addresses not supported
                            if (actionContext.DetailedAction == DetailedActionType.AddContact)
                            {
                                throw new SimpleErrorCodeException(ErrorCode.AddContactDoesNotSupportAddingFolderSpecificMailingAddresses);
                            }

                            this.ValidateDomainIdArgument(creation.ContactId, "Address.MailingAddress.ContactId", DomainId.IdType.Firm, RequiredIndicator.Required);
                            // The returned DomainId is kept so it can be compared with DualId.Zero
                            // below.
                            DomainId domainId = this.ValidateDomainIdArgument(creation.MailingAddressFolderId, "Address.MailingAddress.MailingAddressFolderId", DomainId.IdType.SystemRecord, RequiredIndicator.Required);

                            if (domainId.Equals(DualId.Zero))
                            {
                                // Do not add a Global mailing address to the folder-specific mailing address list
                                throw new SimpleErrorCodeException(ErrorCode.DoNotAddAGlobalMailingAddressToTheFolderSpecificMailingAddressList);
                            }

                            // A Delete entry needs no address id; any other action requires one.
                            if (mailingActionIndicator != UpdateActionIndicator.Delete)
                            {
                                this.ValidateDomainIdArgument(creation.AddressId, "Address.MailingAddress.AddressId", DomainId.IdType.SystemRecord, RequiredIndicator.Required);
                            }
                        }
                    }
                }
            }
        }
    }
}
