/*
 * Checks only the return options of an advanced contact search; the search criteria are not
 * examined here at all.
 */
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.FindContactsImpl;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class FindContactsAdvancedTranslateValidator : BaseTranslateValidator
    {
        public void Validate(Parameters parameters)
        {
            //Check for valid UserFirmPreferenceIndicator
            if (parameters.ReturnOptions != null)
            {
                // Only when return options exist are the user/firm preference, reported as
                // contactPreference, and the sort context, against ContactSortFields, checked.
                ValidateEnumeratedTypeArgument<UserFirmPreferenceIndicator>(parameters.ReturnOptions.UserFirmPreference, "contactPreference", RequiredIndicator.Optional);

                this.ValidateSortContext<ContactSortFields>(parameters.ReturnOptions.SortContext);
            }            
        }
    }
}
