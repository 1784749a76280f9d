/*
 * Checks an activity type group search: the criteria object must be present, and its optional Id
 * is checked as an Activity-type id.
 */
using Interface.Foundation.Common;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.FindActivityTypeGroupsImpl;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class FindActivityTypeGroupsTranslateValidator : BaseTranslateValidator
    {
        public void Validate(Parameters parameters)
        {
            var searchCriteria = parameters.SearchCriteria;
            if (searchCriteria == null)
            {
                MissingArgumentException.Throw("SearchCriteriaData");
                // Returning here keeps the Id check below from reading a null criteria object.
                return;
            }
            ValidateDomainIdArgument(searchCriteria.Id, "Id", DomainId.IdType.Activity, RequiredIndicator.Optional);
        }
    }
}
