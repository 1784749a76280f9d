using System;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Base for the converters between transport data and domain objects. Connection must be set
    /// before ghosts are built.
    /// </summary>
    internal abstract class Builder
    {
        /// <summary>
        /// The Id "0" stands for no object and gives null in BuildGhost.
        /// </summary>
        private static readonly string ZeroId = "0";

        internal Builder()
        {
        }

        /// <summary>
        /// Gets/Sets the connection object
        /// </summary>
        public Connection Connection
        {
            get;
            set;
        }

        /// <summary>
        /// Builds a Modification Info instance
        /// </summary>
        /// <param name="userId">User Identifier</param>
        /// <param name="date">Modification Date</param>
        /// <returns>The instance Modification Info built</returns>
        protected ModificationInfo BuildModificationInfo(string userId, DateTime? date)
        {
            return new ModificationInfo
            {
                User = BuildGhost<User>(userId),
                DateTime = date
            };
        }

        /// <summary>
        /// Builds a Modification Info instance
        /// </summary>
        /// <param name="userId">User Identifier</param>
        /// <param name="dateTime">Modification Date</param>
        /// <returns>The instance Modification Info built</returns>
        protected ModificationInfo BuildModificationInfo(string userId, string dateTime)
        {
            // DateTime.Parse uses the current culture and throws on text it cannot read.
            var result = new ModificationInfo();
            result.User = BuildGhost<User>(userId);
            if (dateTime != null)
            {
                result.DateTime = DateTime.Parse(dateTime);
            }
            return result;
        }

        /// <summary>
        /// Builds the external system information from the given parameters.
        /// </summary>
        /// <param name="externalSystemId">External system id</param>
        /// <param name="externalSystemSourceId">External system source id</param>
        /// <param name="isExternalSystemManaged">whether or not the external system is managed</param>
        /// <returns>The instance External System Information built</returns>
        protected ExternalSystemInformation BuildExternalSystemInformation(String externalSystemId, String externalSystemSourceId, bool? isExternalSystemManaged)
        {
            ExternalSystemInformation result = new ExternalSystemInformation();
            // With no managed flag, editing is allowed; otherwise editing is allowed only when the
            // object is not externally managed.
            if (isExternalSystemManaged == null)
            {
                // Default allow edit to true if there is no value for is external system managed
                result.AllowEdit = true;
            }
            else
            {
                result.AllowEdit = !(bool)isExternalSystemManaged;
            }
            if (externalSystemId != null)
            {
                result.Id = DomainId.Parse(externalSystemId);
            }
            if (externalSystemSourceId != null)
            {
                result.SourceId = DomainId.Parse(externalSystemSourceId);
            }
            return result;
        }

        /// <summary>
        /// Returns an unloaded placeholder with the Id, or null for a null, empty or "0" Id.
        /// </summary>
        protected T BuildGhost<T>(string domainObjectId) where T : DomainObject, new()
        {
            if (!String.IsNullOrEmpty(domainObjectId) && domainObjectId != ZeroId)
            {
                return DomainObject.Instance<T>(DomainId.Parse(domainObjectId), Connection);
            }

            return null;
        }

        /// <summary>
        /// This is a last resort method.  This allows passing a given Id, including zero.  This is useful when the access right indicator is set to Group.
        /// When this happens, we don't want to lazy load the zero id group because it doesn't exist.
        /// Normally we'd like to not have methods that allow passing a zero Id, but this is for special cases and there isn't really a way around that.
        /// </summary>
        protected T BuildGhostWithZeroAllowed<T>(string domainObjectId) where T : DomainObject, new()
        {
            if (!String.IsNullOrEmpty(domainObjectId))
            {
                return DomainObject.Instance<T>(DomainId.Parse(domainObjectId), Connection);
            }

            return null;
        }

        /// <summary>
        /// Method to convert DomainId (which is passed from client side) to transport object UserGroupingData
        /// </summary>
        public UserGroupingData ConvertGroupIdToUserGrouping(DomainId groupId)
        {
            UserGroupingData userGrouping = new UserGroupingData();
            // The two special group Ids turn into grouping types with no entity Id; any other Id
            // becomes a specific group.
            if (groupId == InterActionConstants.GroupPermissionId.PermissionForEveryone)
            {
                userGrouping.Type = UserGroupingType.AllUsers.ToString();
            }
            else if (groupId == InterActionConstants.GroupPermissionId.PermissionForAdminOnly)
            {
                userGrouping.Type = UserGroupingType.DBAdminOnly.ToString();
            }
            else
            {
                userGrouping.Type = UserGroupingType.Group.ToString();
                userGrouping.EntityId = groupId.ToString();
            }
            return userGrouping;
            
        }

        /// <summary>
        /// Method to convert transport object UserGroupingData to groupId
        /// </summary>
        public DomainId ConvertUserGroupingToGroupId(UserGroupingData userGrouping)
        {
            // The reverse of ConvertGroupIdToUserGrouping. Any unknown type is treated as a group
            // and its EntityId is parsed.
            if (userGrouping.Type == UserGroupingType.AllUsers.ToString())
            {
                return InterActionConstants.GroupPermissionId.PermissionForEveryone;
            }
            else if (userGrouping.Type == UserGroupingType.DBAdminOnly.ToString())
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
