/*
 * Checks one electronic address entry before translation. The optional UpdateAction is read first
 * as an UpdateActionIndicator. An entry marked NoAction is left alone; otherwise its owning
 * contact, contact, own id, location type and type ids are each checked as optional domain ids of
 * the stated kind.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Models;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class ElectronicAddressTranslateValidator : BaseTranslateValidator
    {
        public void Validate(ElectronicAddressData eaddress, ActionContext actionContext)
        {
            UpdateActionIndicator action;
            bool isPopulated;

            ValidateEnumeratedTypeArgument(eaddress.UpdateAction, "ElectronicAddress.UpdateAction", RequiredIndicator.Optional, out action, out isPopulated);

            // An address that is not changing needs no id checks, so a NoAction entry returns
            // before any of its ids are looked at.
            if (action == UpdateActionIndicator.NoAction)
            {
                return;
            }

            // Contact ids are checked as Contact type, the address's own id as FolderClass, and
            // the location and type ids as Activity type.
            ValidateDomainIdArgument(eaddress.OwningContactId, "ElectronicAddress.OwningContactId", DomainId.IdType.Contact, RequiredIndicator.Optional);
            ValidateDomainIdArgument(eaddress.ContactId, "ElectronicAddress.ContactId", DomainId.IdType.Contact, RequiredIndicator.Optional);
            ValidateDomainIdArgument(eaddress.Id, "ElectronicAddress.Id", DomainId.IdType.FolderClass, RequiredIndicator.Optional);
            ValidateDomainIdArgument(eaddress.LocationTypeId, "ElectronicAddress.LocationTypeId", DomainId.IdType.Activity, RequiredIndicator.Optional);
            ValidateDomainIdArgument(eaddress.TypeId, "ElectronicAddress.TypeId", DomainId.IdType.Activity, RequiredIndicator.Optional);
            ValidateDomainIdArgument(eaddress.OwningContactId, "Contact.ElectronicAddress.OwningContactId", DomainId.IdType.Contact, RequiredIndicator.Optional);
            ValidateDomainIdArgument(eaddress.ContactId, "Contact.ElectronicAddress.ContactId", DomainId.IdType.Contact, RequiredIndicator.Optional);
        }
    }
}
