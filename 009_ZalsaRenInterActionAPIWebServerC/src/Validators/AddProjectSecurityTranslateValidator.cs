/*
 * Checks one project-security entry for an add. The entry must have no id yet, its entity and
 * accessor ids and types must be valid, access rights must be present, and it may carry at most
 * ten security groups. Validate takes the security data object itself rather than a request
 * Parameters wrapper.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    using ZalsaRen.InterAction.API.Common;
    using ZalsaRen.InterAction.API.Common.Enumeration;
    using ZalsaRen.InterAction.API.Common.Enumeration.Data;
    using ZalsaRen.InterAction.API.Core.Exceptions;
    using ZalsaRen.InterAction.API.Transport.Objects;

    /// <summary>
    /// Validation rules for AddProjectSecurity.
    /// </summary>
    public class AddProjectSecurityTranslateValidator : BaseTranslateValidator
    {
        /// <summary>
        /// Validate request parameters against rules.
        /// </summary>
        /// <param name="security">Request to validate.</param>
        public void Validate(ProjectSecurityData security)
        {
            // Any non-empty Id fails at once, before any other field is checked.
            if (!string.IsNullOrEmpty(security.Id))
            {
                // Id cannot be set for an add
                throw new SimpleErrorCodeException(ErrorCode.IdCannotBeSetForAdd);
            }

            // The entity id and entity type are checked first, then the accessor's id and type.
            this.ValidateDomainIdArgument(security.EntityId, "ProjectSecurity.EntityId", Interface.Foundation.Common.DomainId.IdType.Backoffice);
            this.ValidateEnumeratedTypeArgument<ProjectAccessEntityType>(security.EntityType, "ProjectSecurity.EntityType");
            // UserGroupingAccessor is read directly, with no null check.
            this.ValidateDomainIdArgument(security.UserGroupingAccessor.EntityId, "ProjectSecurity.UserGroupingAccessor.EntityId", Interface.Foundation.Common.DomainId.IdType.Backoffice);
            this.ValidateEnumeratedTypeArgument<AccessorType>(security.UserGroupingAccessor.Type, "ProjectSecurity.UserGroupingAccessor.Type");
            
            // Null access rights are rejected as a missing "ProjectSecurity.ProjectAccessRights".
            if (security.ProjectAccessRights == null)
            {
                MissingArgumentException.Throw("ProjectSecurity.ProjectAccessRights");
            }

            // Example: a list of 10 security groups passes and a list of 11 fails. A null list
            // skips the limit.
            if (security.ProjectAccessRights.SecurityGroupAccess != null && security.ProjectAccessRights.SecurityGroupAccess.Count > 10)
            {
                // Only 10 access rights objects (SecurityGroup) can exist in a SecurityAndAccessRights
                throw new SimpleErrorCodeException(ErrorCode.InvalidNumberOfProjectSecurityGroups);
            }
        }
    }
}
