using System;
using ZalsaRen.InterAction.API.DotNet.Manager;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Activities
{
    /// <summary>
    /// Defines a group of activity types in the system.
    /// </summary>
    public class ActivityTypeGroup : DomainObject, IModificationInfo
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
            // Falls back to the Id when the group has no name.
            if (!String.IsNullOrEmpty(Name))
            {
                return Name;
            }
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
                ActivityTypeGroupSearchCriteria actTypeGroupCriteria = new ActivityTypeGroupSearchCriteria();
                actTypeGroupCriteria.Id = Id;
                System.Collections.Generic.IList<ActivityTypeGroup> actTypeGroupList = this.Connection.Activities.FindActivityTypeGroups(actTypeGroupCriteria);
                if (actTypeGroupList.Count > 0)
                {
                    // Only the name is loaded; if no group matches the Id, the name is left
                    // unchanged.
                    Name = actTypeGroupList[0].m_name;
                }
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The value for the activity type group name.
        /// </summary>
        public string Name
        {
            get
            {
                HandleGhost();
                // Reading the name loads the group from the store the first time.
                return m_name;
            }
            set { SetValue("Name", ref m_name, value); }
        }
        #endregion

        #region Private Members
        private string m_name;
        #endregion
    }
}
