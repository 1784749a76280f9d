/*
 * Rejects a project field definition search whose SearchCriteria is null, reporting it as the
 * missing ProjectFieldDefinitionSearchCriteria argument; no field inside the criteria is checked.
 */
using ZalsaRen.InterAction.API.Core.Exceptions;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService.FindProjectFieldDefinitionsImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class FindProjectFieldDefinitionsValidator : BaseTranslateValidator
    {
        public void Validate(Parameters parameters)
        {
            var searchCriteriaData = parameters.SearchCriteria;
            if (searchCriteriaData == null)
            {
                MissingArgumentException.Throw("ProjectFieldDefinitionSearchCriteria");
            }
        }
    }
}
