using System;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Manager;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Activities
{
    /// <summary>
    /// Defines a type of activity in the system.
    /// </summary>
    public class ActivityType : DomainObject, IModificationInfo
    {
        #region Public Properties
        /// <summary>
        /// Information about when this object was created. Read-only.
        /// </summary>
        public ModificationInfo Created
        {
            get { return GetCreatedInfo(); }
            internal set { SetCreatedInfo(value); }
        }

        /// <summary>
        /// Information about when this object was last modified. Read-only.
        /// </summary>
        public ModificationInfo LastModified
        {
            get { return GetLastModifiedInfo(); }
            internal set { SetLastModifiedInfo(value); }
        }

        /// <summary>
        /// String representation of the object. Overridden to return the name of the object.
        /// </summary>
        public override string ToString()
        {
            if (!String.IsNullOrEmpty(Name))
            {
                return Name;
            }
            // A type with no name is shown by Id, e.g. "ID: 42".
            return ("ID: " + Id);
        }

        #endregion

        #region Overridden Methods
        /// <summary>
        /// Load the object.
        /// </summary>>
        protected override void Load()
        {
            if (this.Connection != null)
            {
                ActivityTypeSearchCriteria actSearchCriteria = new ActivityTypeSearchCriteria();
                actSearchCriteria.Id = Id;
                System.Collections.Generic.IList<ActivityType> actTypeList = this.Connection.Activities.FindActivityTypes(actSearchCriteria);
                // If no type matches the Id, the fields stay as they were and no error is raised.
                if (actTypeList.Count > 0)
                {
                    ActivityType actType = actTypeList[0];
                    // Private fields of the fetched copy are read directly so its own getters do
                    // not call HandleGhost and trigger another load.
                    Name = actType.m_name;
                    Group = actType.m_group;
                    IsUserCreatable = actType.m_isUserCreatable;
                    IsSearchable = actType.m_isSearchable;
                    DefaultExpirationDays = actType.m_defaultExpirationDays;
                    IsWatchable = actType.m_isWatchable;
                    IsExpirationDaysOverridable = actType.m_isExpirationDaysOverridable;
                    DefaultMessageText = actType.m_defaultMessageText;
                    LinkIndicator = actType.m_linkIndicator;
                }
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The value for the activity type name.
        /// </summary>
        public string Name
        {
            get
            {
                HandleGhost();
                return m_name;
            }
            set { SetValue("Name", ref m_name, value); }
        }

        /// <summary>
        /// The value for the activity type group.
        /// </summary>
        public ActivityTypeGroup Group
        {
            // Unlike the other properties, Group does not call HandleGhost, so it can be null
            // until another property has triggered the load.
            get { return m_group; }
            set { SetValue("Group", ref m_group, value); }
        }

        /// <summary>
        /// The value for the activity type is user creatable.
        /// </summary>
        public bool? IsUserCreatable
        {
            get
            {
                HandleGhost();
                return m_isUserCreatable;
            }
            set { SetValue("IsUserCreatable", ref m_isUserCreatable, value); }
        }

        /// <summary>
        /// The value for the activity type is searchable.
        /// </summary>
        public bool? IsSearchable
        {
            get
            {
                HandleGhost();
                return m_isSearchable;
            }
            set { SetValue("IsSearchable", ref m_isSearchable, value); }
        }

        /// <summary>
        /// The value for the activity type default expiration days.
        /// Note: Only valid for activitytype created by user.
        /// </summary>
        public int DefaultExpirationDays
        {
            get
            {
                HandleGhost();
                // Stays 0 until loaded or set; per the summary, it only applies to types created
                // by users.
                return m_defaultExpirationDays;
            }
            set { SetValue("DefaultExpirationDays", ref m_defaultExpirationDays, value); }
        }

        /// <summary>
        /// The value for the activity type watchable.
        /// </summary>
        public bool? IsWatchable
        {
            get
            {
                HandleGhost();
                return m_isWatchable;
            }
            set { SetValue("IsWatchable", ref m_isWatchable, value); }
        }

        /// <summary>
        /// The value for the activity type expiration days is overridable.
        /// </summary>
        public bool? IsExpirationDaysOverridable
        {
            get
            {
                HandleGhost();
                return m_isExpirationDaysOverridable;
            }
            set { SetValue("IsExpirationDaysOverridable", ref m_isExpirationDaysOverridable, value); }
        }

        /// <summary>
        /// The value for the activity type default message text.
        /// Note: Only valid for activity type created by user.
        /// </summary>
        public string DefaultMessageText
        {
            get
            {
                HandleGhost();
                return m_defaultMessageText;
            }
            set { SetValue("DefaultMessageText", ref m_defaultMessageText, value); }
        }

        /// <summary>
        /// The value for the activity type link indicator.
        /// </summary>
        public ActivityTypeLinkIndicator LinkIndicator
        {
            get
            {
                HandleGhost();
                return m_linkIndicator;
            }
            set { SetValue("LinkIndicator", ref m_linkIndicator, value); }
        }
        #endregion

        #region Private Members
        private string m_name;
        private ActivityTypeGroup m_group;
        private bool? m_isUserCreatable;
        private bool? m_isSearchable;
        private int m_defaultExpirationDays;
        private bool? m_isWatchable;
        private bool? m_isExpirationDaysOverridable;
        private string m_defaultMessageText;
        private ActivityTypeLinkIndicator m_linkIndicator;
        #endregion
    }
}
