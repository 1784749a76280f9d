/*
 * Turns the optional HookUp string of contact add options into a ContactHookUp value and falls
 * back to None when the options or the string are missing.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Request
{
    public class ContactAddOptionsTranslator
    {
        public static ContactHookUp GetHookUp(ContactAddOptionsData addOptions)
        {
            ContactHookUp hookUp = ContactHookUp.None;

            if (addOptions != null && !string.IsNullOrEmpty(addOptions.HookUp))
            {
                var addUserTranslateValidator = new SimpleTranslateValidator();
                // The name is validated before it is parsed, so an unknown name is reported
                // through the validator's exception under the argument name "addOptions.HookUp".
                addUserTranslateValidator.ValidateEnumeratedTypeArgument<ContactHookUp>(addOptions.HookUp, "addOptions.HookUp", Core.Validators.RequiredIndicator.Optional);
                hookUp = ExtensibleEnum<ContactHookUp>.Parse(addOptions.HookUp);
            }

            return hookUp;
        }
    }
}
