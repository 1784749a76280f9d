/*
 * Checks an activity contact search: the criteria object is required, and its ActivityId, which
 * may be left out, is checked as an Activity-type id when present.
 */
using Interface.Foundation.Common;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.FindActivityContactsImpl;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class FindActivityContactsTranslateValidator : BaseTranslateValidator
    {
        public void Validate(Parameters parameters)
        {
            var requestData = parameters.SearchCriteria;
            if (requestData == null)
            {
                MissingArgumentException.Throw("ActivityContactSearchCriteriaData");
                // The return after the throw helper keeps the ActivityId check from reading a null
                // criteria object.
                return;
            }
            ValidateDomainIdArgument(requestData.ActivityId, "ActivityId", DomainId.IdType.Activity, RequiredIndicator.Optional);   
        }
    }   
}
