using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Domain.ContactLists
{
    /// <summary>
    /// Read-only view of a user's rights on a folder; every property reads the internal object.
    /// </summary>
    public class UserFolderAccessRights
    {
        /// <summary>
        /// The folder ID of this folder access rights object
        /// </summary>
        public DomainId FolderId
        {
            get
            {
                return InternalUserFolderAccessRights.Id;
            }
        }

        /// <summary>
        /// The folder rights of this folder access rights object
        /// </summary>
        public FolderRights FolderRights
        {
            get
            {
                return InternalUserFolderAccessRights.FolderRights;
            }
        }

        /// <summary>
        /// Boolean representing whether or not the user can delete the folder
        /// </summary>
        public bool CanDeleteFolder
        {
            get
            {
                return InternalUserFolderAccessRights.CanDeleteFolder;
            }
        }

        /// <summary>
        /// Boolean representing whether or not the user's contacts in the folder will be applicable to Data Change Management
        /// </summary>
        public bool DataChangeManagementApplies
        {
            get
            {
                return InternalUserFolderAccessRights.DataChangeManagementApplies;
            }
        }

        #region Internal Properties

        /// <summary>
        /// Must be set before any property is read, or each getter throws a NullReferenceException.
        /// </summary>
        internal UserFolderAccessRightsInternal InternalUserFolderAccessRights { get; set; }

        #endregion
    }
}
