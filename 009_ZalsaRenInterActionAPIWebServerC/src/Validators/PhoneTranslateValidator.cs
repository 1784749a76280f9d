/*
 * Checks a phone before it is translated. UpdateAction is parsed first, and its parsed value
 * decides whether anything else is checked: NotApplicable skips the rest. Otherwise the owning
 * contact and contact ids must be Cnt ids and the phone id a Cne id. The location and type ids may
 * be any domain id type, and all of these are optional.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class PhoneTranslateValidator : BaseTranslateValidator
    {
        public void Validate(PhoneData phone, ActionContext actionContext)
        {
            // Phone is dereferenced without a null check. Errors other than the phone's own fields are
            // reported under Address and Contact.Address paths, as they appear.
            UpdateActionIndicator updateActionValue;
            bool unknownValueWasPopulated;
            // updateActionValue is read just below, so the out value of this call controls the
            // early return.
            this.ValidateEnumeratedTypeArgument(phone.UpdateAction, "Address.UpdateAction", RequiredIndicator.Optional, out updateActionValue, out unknownValueWasPopulated);

            if (updateActionValue == UpdateActionIndicator.NotApplicable)
            {
                // no other validation to perform
                return;
            }

            this.ValidateDomainIdArgument(phone.OwningContactId, "Address.OwningContactId", Interface.Foundation.Common.DomainId.IdType.Cnt, RequiredIndicator.Optional);
            this.ValidateDomainIdArgument(phone.ContactId, "Address.ContactId", Interface.Foundation.Common.DomainId.IdType.Cnt, RequiredIndicator.Optional);
            // Phone.Id is expected as a Cne id, unlike the two contact ids, which are Cnt.
            this.ValidateDomainIdArgument(phone.Id, "Phone.Id", Interface.Foundation.Common.DomainId.IdType.Cne, RequiredIndicator.Optional);
            this.ValidateDomainIdArgument(phone.LocationTypeId, "Phone.LocationTypeId", Interface.Foundation.Common.DomainId.IdType.Undefined, RequiredIndicator.Optional);
            this.ValidateDomainIdArgument(phone.TypeId, "Phone.TypeId", Interface.Foundation.Common.DomainId.IdType.Undefined, RequiredIndicator.Optional);
            // These are the same two values as the Address checks above, checked again under the
            // Contact.Address names.
            this.ValidateDomainIdArgument(phone.OwningContactId, "Contact.Address.OwningContactId", Interface.Foundation.Common.DomainId.IdType.Cnt, RequiredIndicator.Optional);
            this.ValidateDomainIdArgument(phone.ContactId, "Contact.Address.ContactId", Interface.Foundation.Common.DomainId.IdType.Cnt, RequiredIndicator.Optional);
        }
    }
}
