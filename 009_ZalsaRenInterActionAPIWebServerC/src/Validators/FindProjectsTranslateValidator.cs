/*
 * Checks a project search before translation. ModuleId is required only inside advanced search
 * options. Any sort context in the return options must use ProjectSortFields.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Validators;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService.FindProjectsImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class FindProjectsTranslateValidator : BaseTranslateValidator
    {
        public void Validate(Parameters parameters)
        {
            // A simple search has no AdvancedSearchCriteria. ModuleId is required
            // only when the search options object is present.
            if (parameters.AdvancedSearchCriteria != null && parameters.AdvancedSearchCriteria.ServerProjectSearchOptions != null)
            {
                // IdType.Undefined is passed, as for most ids in these validators, rather than a
                // specific type such as Cnt or Cne.
                this.ValidateDomainIdArgument(
                    parameters.AdvancedSearchCriteria.ServerProjectSearchOptions.ModuleId,
                    "ModuleId",
                    Interface.Foundation.Common.DomainId.IdType.Undefined,
                    RequiredIndicator.Required);
            }

            // Without return options, no sort check is made.
            if (parameters.ReturnOptions != null)
            {
                this.ValidateSortContext<ProjectSortFields>(parameters.ReturnOptions.SortContext);
            }
        }
    }
}
