/*
 * Converts project security entries between ProjectSecurityData and ProjectSecurity, passing null
 * through as null in both directions. Enum names are parsed with Enum.Parse, and the access rights
 * go to the MyProjectAccessRightsBuilder taken from the connection's builder factory. The user
 * grouping accessor becomes GroupIdForProjectModification on the way in and is rebuilt from it on
 * the way out.
 */
using System;
using System.Xml.Serialization;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal class ProjectSecurityBuilder : Builder, IBuilder<ProjectSecurityData, ProjectSecurity>
    {
        public ProjectSecurity BuildDomainObject( ProjectSecurityData source)
        {

            ProjectSecurity destination = null;

            if (source != null)
            {
                destination = new ProjectSecurity();
                if (source.UserGroupingAccessor != null)
                {
                    // Enum.Parse is case-sensitive here and throws for a name that is not a
                    // UserGroupingType member.
                    destination.UserGroupingType = (UserGroupingType)Enum.Parse(typeof(UserGroupingType), source.UserGroupingAccessor.Type);
                }

                // EntityId is parsed without the empty check that Id gets below.
                destination.EntityId = DomainId.Parse(source.EntityId);
                destination.EntityType = (ProjectAccessEntityType)Enum.Parse(typeof(ProjectAccessEntityType), source.EntityType);
                destination.Id = String.IsNullOrEmpty(source.Id) ? null : DomainId.Parse(source.Id);
                MyProjectAccessRightsBuilder myProjectAccessRightsBuilder = Connection.BuilderFactory.GetMyProjectAccessRightsBuilder();
                destination.ProjectAccessRights = myProjectAccessRightsBuilder.BuildDomainObject(source.ProjectAccessRights);
                
                if(source.UserGroupingAccessor != null)
                {
                    // Only the accessor's EntityId is kept, as the group id. With no accessor,
                    // both UserGroupingType and the group id stay at their defaults.
                    destination.GroupIdForProjectModification = DomainId.Parse(source.UserGroupingAccessor.EntityId);
                }

               
            }

            return destination;
        }

        public ProjectSecurityData BuildTransportObject( ProjectSecurity source)
        {
            MyProjectAccessRightsBuilder myProjectAccessRightsBuilder = Connection.BuilderFactory.GetMyProjectAccessRightsBuilder();
            if (source != null)
            {
                ProjectSecurityData destination = new ProjectSecurityData();
                if (source.EntityId != null)
                {
                    destination.EntityId = source.EntityId.ToString();
                }
                destination.EntityType = source.EntityType.ToString();
                destination.Id = source.Id == null ? null : source.Id.ToString();
                if (source.ProjectAccessRights != null)
                {
                    destination.ProjectAccessRights = myProjectAccessRightsBuilder.BuildTransportObject(source.ProjectAccessRights);
                }
                // Without a group id no accessor is sent, even if UserGroupingType was set on the
                // domain object.
                if(source.GroupIdForProjectModification != null)
                {
                    destination.UserGroupingAccessor = ConvertUserIdToUserGrouping(source);
                }
                

                return destination;
            }

            return null;
        }

        private UserGroupingData ConvertUserIdToUserGrouping(ProjectSecurity source)
        {
            UserGroupingData destination = new UserGroupingData();
            // Type is always User here, whatever UserGroupingType the domain object holds, so a
            // FirmEveryone or AdminOnly grouping read in goes back out as User with its group id.
            destination.Type = UserGroupingType.User.ToString();
            //we should only be calling this function when we know we have a id
            destination.EntityId = source.GroupIdForProjectModification.ToString();
            return destination;
        }

        /// <summary>
        /// Maps a grouping to a permission id. FirmEveryone and AdminOnly return fixed constants
        /// and ignore EntityId; any other type parses EntityId, so a User grouping with entity id X
        /// returns X.
        /// </summary>
        public DomainId ConvertUserGroupingToUserId(UserGroupingData userGrouping)
        {
            if(userGrouping.Type == UserGroupingType.FirmEveryone.ToString())
            {
                return InterActionConstants.GroupPermissionId.PermissionForEveryone;
            }
            else if( userGrouping.Type == UserGroupingType.AdminOnly.ToString())
            {
                return InterActionConstants.GroupPermissionId.PermissionForAdminOnly;
            }
            else
            {
                return DomainId.Parse(userGrouping.EntityId);
            }
        }
    }
}
