/*
 * Checks an activity type search. Criteria are required, the optional Id and GroupId are checked
 * as Activity-type ids, and the optional LinkIndicator must be an ActivityTypeLinkIndicator value
 * when present.
 */
using Interface.Foundation.Common;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.FindActivityTypesImpl;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class FindActivityTypesTranslateValidator : BaseTranslateValidator
    {
        public void Validate(Parameters parameters)
        {
            var searchCriteria = parameters.SearchCriteria;

            if (searchCriteria == null)
            {
                MissingArgumentException.Throw("ActivityTypeSearchCriteria");
            }

            //Check for valid Id, GroupId
            ValidateDomainIdArgument(searchCriteria.Id, "Id", DomainId.IdType.Activity, RequiredIndicator.Optional);
            // GroupId is held to the same Activity id kind as Id. The link indicator check follows
            // and is also optional.
            ValidateDomainIdArgument(searchCriteria.GroupId, "GroupId", DomainId.IdType.Activity, RequiredIndicator.Optional);

            //Check for valid LinkIndicator
            ValidateEnumeratedTypeArgument<ActivityTypeLinkIndicator>(searchCriteria.LinkIndicator, "LinkIndicator", RequiredIndicator.Optional);
        }
    }
}
