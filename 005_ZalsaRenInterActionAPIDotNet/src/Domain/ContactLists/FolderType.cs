/*
 * Describes a kind of contact-list folder: its name, its active, system, enterprise, large and
 * project flags, a display order, a nested FolderClass and the group allowed to create folders of
 * this kind. Every public setter passes its value through the inherited SetValue with the
 * property's name, instead of writing the field directly. IsUpdateNeeded and ResetPendingAction
 * treat the FolderClass as part of this object and handle it together with the base state.
 * GetMyUserFolderTypeAccessRights asks the connection for the caller's groups and turns a match
 * against GroupIdForFolderCreation into an access-rights object.
 */
using System.Collections.Generic;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.DotNet.Domain.ContactLists
{
    public class FolderType : DomainObject, IBasicActiveObject 
    {
        private bool m_isSystem;
        private string m_name;
        private bool m_isActive;
        /// <summary>
        /// Id of the group whose members may create folders of this type;
        /// GetMyUserFolderTypeAccessRights compares it with each of the caller's groups.
        /// </summary>
        private DomainId m_groupIdForFolderCreation;
        private bool m_isEnterpriseFolder;
        private bool m_isLargeFolder;
        private bool m_isProject;
        private FolderClass m_folderClass;
        private int m_displayOrder;

        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                SetValue("Name", ref m_name, value);
            }
        }

        public bool IsActive
        {
            get
            {
                return m_isActive;
            }
            set
            {
                SetValue("IsActive", ref m_isActive, value);
            }
        }

        public DomainId GroupIdForFolderCreation
        {
            get
            {
                return m_groupIdForFolderCreation;
            }

            set
            {
                SetValue("GroupIdForFolderCreation", ref m_groupIdForFolderCreation, value);
            }
        }

        public bool IsEnterpriseFolder
        {
            get
            {
                return m_isEnterpriseFolder;
            }

            set
            {
                SetValue("IsEnterpriseFolder", ref m_isEnterpriseFolder, value);
            }
        }

        public bool IsLargeFolder
        {
            get
            {
                return m_isLargeFolder;
            }

            set
            {
                SetValue("IsLargeFolder", ref m_isLargeFolder, value);
            }
        }

        public bool IsProject
        {
            get
            {
                return m_isProject;
            }

            set
            {
                SetValue("IsProject", ref m_isProject, value);
            }
        }

        public FolderClass FolderClass
        {
            get
            {
                return m_folderClass;
            }

            set
            {
                SetValue("FolderClass", ref m_folderClass, value);
            }
        }

        public int DisplayOrder
        {
            get
            {
                return m_displayOrder;
            }

            set
            {
                SetValue("DisplayOrder", ref m_displayOrder, value);
            }
        }

        public bool IsSystem
        {
            get
            {
                return m_isSystem;
            }

            // Only code in this assembly can change IsSystem; outside callers can read it but not
            // set it.
            internal set
            {
                SetValue("IsSystem", ref m_isSystem, value);
            }
        }

        /// <summary>
        /// Returns true when this type or its FolderClass reports changes, and also when
        /// PendingAction was already Update before the call. It can raise PendingAction to Update
        /// but never lowers it.
        /// </summary>
        public override bool IsUpdateNeeded()
        {
            if (base.IsUpdateNeeded())
            {
                PendingAction = UpdateActionIndicator.Update;
            }
            // The null check lets a folder type with no FolderClass still report its own changes.
            if (FolderClass != null && FolderClass.IsUpdateNeeded())
            {
                PendingAction = UpdateActionIndicator.Update;
            }

            if (PendingAction == UpdateActionIndicator.Update)
            {
                return true;
            }

            return false;
        }

        public UserFolderTypeAccessRights GetMyUserFolderTypeAccessRights(Connection connection)
        {
            var rights = new UserFolderTypeAccessRights();
            IList<Group> myGroups = connection.Groups.FindMyGroups();
            bool canAddFolder = false;

            // Scans every group. If one group's id equals GroupIdForFolderCreation the result is
            // true, and further matches change nothing. An empty list or no match leaves it false.
            foreach (var group in myGroups)
            {
                if (group.Id.Equals(GroupIdForFolderCreation))
                    canAddFolder = true;
            }
            rights.CanAddFolder = canAddFolder;

            return rights;
        }

        /// <summary>
        /// Returns Name as is, so a folder type with no name yields null.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Mirrors IsUpdateNeeded, which also consults FolderClass, by resetting the nested class
        /// along with this object.
        /// </summary>
        internal override void ResetPendingAction()
        {
            base.ResetPendingAction();
            if (FolderClass != null)
                FolderClass.ResetPendingAction();
        }

        /// <summary>
        /// Result of GetMyUserFolderTypeAccessRights. CanAddFolder is false until set and can be
        /// set only within this assembly.
        /// </summary>
        public class UserFolderTypeAccessRights
        {
            public bool CanAddFolder { get; internal set; }
        }
    }
}
