/*
 * Checks a project relationship search. SearchCriteria must be present and must carry a
 * StartingProjectId. When return options are given, their sort context is checked against
 * ProjectRelationshipSortFields.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Validators;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService.FindProjectRelationshipsImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class FindProjectRelationshipsTranslateValidator : BaseTranslateValidator
    {
        public void Validate(Parameters parameters)
        {
            var searchCriteria = parameters.SearchCriteria;
            if (searchCriteria == null)
            {
                MissingArgumentException.Throw("ServerProjectRelationshipSearchCriteria");
            }

            // StartingProjectId is required, and any domain id type is accepted.
            this.ValidateDomainIdArgument(
                searchCriteria.StartingProjectId,
                "StartingProjectId",
                Interface.Foundation.Common.DomainId.IdType.Undefined,
                RequiredIndicator.Required);

            // Return options are optional, and only their sort context is checked.
            if (parameters.ReturnOptions != null)
            {
                this.ValidateSortContext<ProjectRelationshipSortFields>(parameters.ReturnOptions.SortContext);
            }
        }
    }
}
