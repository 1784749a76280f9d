/*
 * Holds one project access entry: an entity, given by id and type, with its access rights, a user
 * grouping type and a group id for project modification.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
namespace ZalsaRen.InterAction.API.DotNet.Domain.Projects
{
    public class ProjectSecurity : DomainObject
    {
        public UserGroupingType UserGroupingType { get; set; }
        public DomainId EntityId { get; set; }
        public ProjectAccessEntityType EntityType { get; set; }
        public DomainId GroupIdForProjectModification { get; set; }
        public ProjectAccessRights ProjectAccessRights { get; set; }
    }
}
