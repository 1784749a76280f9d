/*
 * Holds what an activity is about: a regarding-type indicator plus an optional project and folder.
 * Each setter goes through the DomainObject SetValue helper with the property name, the same
 * pattern Activity uses. A new Activity starts with a regarding whose type is NoRegarding, and
 * Project and Folder stay null until set.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Activities
{
    /// <summary>
    /// Defines an activity regarding.
    /// </summary>
    public class ActivityRegarding : DomainObject
    {
        /// <summary>
        /// Regarding type.
        /// </summary>
        public ActivityRegardingTypeIndicator RegardingType
        {
            get { return m_regardingType; }
            set { SetValue("RegardingType", ref m_regardingType, value); }
        }

        /// <summary>
        /// Project of the regarding.
        /// </summary>
        public Project Project
        {
            get { return m_project; }
            set { SetValue("Project", ref m_project, value); }
        }

        /// <summary>
        /// Folder of the regarding.
        /// </summary>
        public Folder Folder
        {
            get { return m_folder; }
            set { SetValue("Folder", ref m_folder, value); }
        }

        #region - Private Members -
        /// <summary>
        /// No initializer here, so a regarding built directly gets the enum's default value, not
        /// the NoRegarding value the Activity constructor assigns.
        /// </summary>
        private ActivityRegardingTypeIndicator m_regardingType;
        private Project m_project;
        private Folder m_folder;
        #endregion
    }
}
