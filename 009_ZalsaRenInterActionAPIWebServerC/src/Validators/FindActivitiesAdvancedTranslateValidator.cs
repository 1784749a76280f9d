/*
 * Checks an advanced activity search: the advanced criteria object must be present, though none of
 * its contents are checked here. When return options are sent, their sort context is checked
 * against the activity sort fields.
 */
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Core.Exceptions;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    using C = Common.Enumeration;
    using ParameterType = WebServer.CoreAdapter.ServiceImpl.CRMService.FindActivitiesImpl.Parameters;


    public class FindActivitiesAdvancedTranslateValidator : BaseTranslateValidator
    {
        public void Validate(ParameterType parameters)
        {
            if (parameters.AdvancedSearchCriteria == null)
            {
                MissingArgumentException.Throw("ActivityAdvancedSearchCriteriaData");
            }

            if (parameters.ReturnOptions != null)
            {
                this.ValidateSortContext<C.ActivitySortFields>(parameters.ReturnOptions.SortContext);
            }
        }
    }


}
