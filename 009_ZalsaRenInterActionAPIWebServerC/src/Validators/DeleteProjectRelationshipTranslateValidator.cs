/*
 * Checks a project relationship delete request before it is translated: the project id, the
 * related project id and the relationship type id must all be present, and each is checked as an
 * Activity-type domain id.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Validators;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService.DeleteProjectRelationshipImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class DeleteProjectRelationshipTranslateValidator : BaseTranslateValidator
    {
        public void Validate(Parameters request)
        {
            var projectRelationship = request.ProjectRelationship;

            //Validate the contents of the ProjectRelationship
            ValidateDomainIdArgument(projectRelationship.ProjectId, "ProjectRelationship.ProjectId", DomainId.IdType.Activity, RequiredIndicator.Required);
            // Both ends of the relationship are required, so a delete needs the full pair of
            // project ids rather than just one of them.
            ValidateDomainIdArgument(projectRelationship.RelatedProjectId, "ProjectRelationship.RelatedProjectId", DomainId.IdType.Activity, RequiredIndicator.Required);
            // This reads ProjectRelationshipType.Id, so a missing ProjectRelationshipType is
            // reported as a missing id.
            ValidateDomainIdArgument(projectRelationship.ProjectRelationshipType?.Id, "ProjectRelationship.ProjectRelationshipType.Id", DomainId.IdType.Activity, RequiredIndicator.Required);
        }
    }
}
