/*
 * Checks an add-project-relationship request. The project, the related project and the
 * relationship type id must all be back-office domain ids, each reported under its dotted field
 * name.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    using ZalsaRen.InterAction.API.Transport.Objects;
    using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService.AddProjectRelationshipImpl;

    /// <summary>
    /// Validation rules for AddProjectRelationship.
    /// </summary>
    public class AddProjectRelationshipTranslateValidator : BaseTranslateValidator
    {
        /// <summary>
        /// Validate request parameters against rules.
        /// </summary>
        /// <param name="request">Request to validate.</param>
        public void Validate(Parameters request)
        {
            // There is no null check on ProjectRelationship, nor on ProjectRelationshipType below;
            // both are read directly.
            ProjectRelationshipData projectRelationship = request.ProjectRelationship;

            this.ValidateDomainIdArgument(projectRelationship.ProjectId, "ProjectRelationship.ProjectId", Interface.Foundation.Common.DomainId.IdType.Backoffice);
            this.ValidateDomainIdArgument(projectRelationship.RelatedProjectId, "ProjectRelationship.RelatedProjectId", Interface.Foundation.Common.DomainId.IdType.Backoffice);
            // The type id is read through the nested ProjectRelationshipType object, not from a
            // flat field.
            this.ValidateDomainIdArgument(projectRelationship.ProjectRelationshipType.Id, "ProjectRelationship.ProjectRelationshipType.Id", Interface.Foundation.Common.DomainId.IdType.Backoffice);
        }
    }
}
