/*
 * Internal data holder for one user's rights on a folder: the folder rights, whether the folder
 * can be deleted, and whether data change management applies.
 */
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Domain.ContactLists
{
    internal class UserFolderAccessRightsInternal : IBasicObject
    {

        #region IBasicObject Members

        /// <summary>
        /// Plain auto-property: setting it triggers no ghosting or lazy loading, since this class
        /// does not derive from DomainObject.
        /// </summary>
        public DomainId Id
        {
            get;
            set;
        }

        #endregion
        
        public FolderRights FolderRights
        {
            get;
            set;
        }

        public bool CanDeleteFolder
        {
            get;
            set;
        }

        public bool DataChangeManagementApplies
        {
            get;
            set;
        }
    }
}
