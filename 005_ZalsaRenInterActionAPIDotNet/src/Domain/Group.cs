using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.DotNet.Domain
{
    /// <summary>
    /// Defines a Interaction group.
    /// </summary>
    public class Group : DomainObject, IModificationInfo
    {
        #region Private Members
        private string m_Email;
        private string m_Name;
        private bool m_isActive;
        private DomainObjectList<User> m_users = new DomainObjectList<User>();
        private bool m_isOwnedByActiveDirectory;
        #endregion

        #region Constructor
        public Group()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets information about when this object was created. Read-only. 
        /// </summary>
        /// <returns>Information about when this object was created.</returns>
        public ModificationInfo Created
        {
            get { return GetCreatedInfo(); }
            internal set { SetCreatedInfo(value); }
        }

        /// <summary>
        ///  Gets information about when this object was modified. Read-only. 
        /// </summary>
        /// <returns>Information about when this object was modified.</returns>
        public ModificationInfo LastModified
        {
            get { return GetLastModifiedInfo(); }
            internal set { SetLastModifiedInfo(value); }
        }

        /// <summary>
        /// Email address for the group.
        /// </summary>
        public string Email
        {
            get { return m_Email; }
            // Each setter marks the group as updated even when the value is unchanged, so any
            // assignment causes a save.
            set
            {
                m_Email = value;
                PendingAction = UpdateActionIndicator.Update;
            }
        }

        /// <summary>
        /// Name for the group.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set
            {
                m_Name = value;
                PendingAction = UpdateActionIndicator.Update;
            }
        }

        /// <summary>
        /// Returns whether the group is active.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return m_isActive;
            }
            set
            {
                m_isActive = value;
                PendingAction = UpdateActionIndicator.Update;
            }
        }

        /// <summary>
        /// List of users in the group.
        /// </summary>
        public System.Collections.Generic.IList<User> Users
        {
            // The same list instance is returned every time, so users added or removed through it
            // are kept on the group; changing the list does not set PendingAction.
            get { return m_users; }
        }

        /// <summary>
        /// Returns whether the group is owned by Active Directory.
        /// </summary>
        public bool IsOwnedByActiveDirectory
        {
            get
            {
                return m_isOwnedByActiveDirectory;
            }
            set
            {
                // This flag is recorded as an update like the other settable fields.
                m_isOwnedByActiveDirectory = value;
                PendingAction = UpdateActionIndicator.Update;
            }
        }
        #endregion
    }
}
