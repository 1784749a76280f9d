/*
 * Checks the optional search criteria of a person-title search before translation. When the
 * criteria are absent, nothing is checked. Otherwise Id and LanguageId must be well-formed domain
 * ids of any type, and IncludeLanguageSpecificTitles must name a LanguageSpecificTitleChoice
 * value; all three are optional.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Validators;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.FindPersonTitlesImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class FindPersonTitlesTranslateValidator : BaseTranslateValidator
    {
        public void Validate(Parameters parameters)
        {
            // A missing criteria object is not an error for this search.
            if (parameters.SearchCriteria == null)
            {
                return;
            }

            var criteria = parameters.SearchCriteria;
            this.ValidateDomainIdArgument(criteria.Id, "Id", Interface.Foundation.Common.DomainId.IdType.Undefined, RequiredIndicator.Optional);
            this.ValidateEnumeratedTypeArgument<LanguageSpecificTitleChoice>(
                criteria.IncludeLanguageSpecificTitles,
                "IncludeLanguageSpecificTitles",
                RequiredIndicator.Optional);
            this.ValidateDomainIdArgument(criteria.LanguageId, "LanguageId", Interface.Foundation.Common.DomainId.IdType.Undefined, RequiredIndicator.Optional);
        }
    }
}
