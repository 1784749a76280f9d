/*
 * Checks a request to remove contacts from an activity. ActivityId is required and may be any
 * domain id type. ContactIds must be a required, non-empty list of Cnt ids.
 */
using ZalsaRen.InterAction.API.Core.Validators;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.RemoveContactsFromActivityImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    /// <summary>
    /// Parameters validator for  <see cref="ServiceImpl.CRMService.RemoveContactsFromActivityImpl">RemoveContactsFromActivity service method.</see>
    /// </summary>
    public class RemoveContactsFromActivityTranslateValidator : BaseTranslateValidator
    {
        public void Validate(Parameters parameters)
        {
            this.ValidateDomainIdArgument(
                parameters.ActivityId,
                "ActivityId",
                Interface.Foundation.Common.DomainId.IdType.Undefined,
                RequiredIndicator.Required);
            // A single list check stands in for a per-entry loop such as the one used when moving
            // contacts to a folder.
            this.ValidateNonEmptyDomainIdListArgument(
                parameters.ContactIds,
                "ContactIds",
                Interface.Foundation.Common.DomainId.IdType.Cnt,
                RequiredIndicator.Required);
        }
    }
}
