/*
 * Requires an activity id, as a plain Id, and a contact id list before contacts are linked to an
 * activity.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Validators;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.AddContactsToActivityImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
      public class AddContactsToActivityTranslateValidator : BaseTranslateValidator
      {
            public void Validate(Parameters parameters)
            {
                  ValidateDomainIdArgument(parameters.ActivityId, "ActivityId", DomainId.IdType.Id, RequiredIndicator.Required);
                  // The list goes through the non-empty list helper, with its entries typed as
                  // company contact ids.
                  ValidateNonEmptyDomainIdListArgument(parameters.ContactIds, "ContactIds", DomainId.IdType.CompanyContactId, RequiredIndicator.Required);
            }
      }
}
