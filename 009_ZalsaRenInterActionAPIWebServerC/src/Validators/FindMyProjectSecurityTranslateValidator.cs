/*
 * Checks a project security lookup: the parameters and their criteria must exist, ProjectIds must
 * hold at least one entry, and each entry must be a present Activity-type id.
 */
using Frm = ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService.FindMyProjectSecurityImpl;

using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Core.Exceptions;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class FindMyProjectSecurityTranslateValidator : BaseTranslateValidator
    {
        public void Validate(Frm.Parameters parameters)
        {
            if (parameters == null || parameters.SearchCriteria == null)
            {
                MissingArgumentException.Throw("searchCriteria");
            }

            // SearchCriteria is known to be present at this point.
            var projectIds = parameters.SearchCriteria.ProjectIds;

            // A null list and an empty list are both reported as missing ProjectIds.
            if (projectIds == null || projectIds.Count == 0)
            {
                MissingArgumentException.Throw("searchCriteria.ProjectIds");
            }

            foreach (var projectId in projectIds)
			{
                 // Every entry is reported under the same name, searchCriteria.ProjectId, so an
                 // error does not say which position in the list failed.
                 ValidateDomainIdArgument(projectId, "searchCriteria.ProjectId", DomainId.IdType.Activity, RequiredIndicator.Required);
            }
        }
    }
}
