using System;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Manager;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Activities
{
    /// <summary>
    /// Defines an InterAction activity.
    /// </summary>
    public class Activity : DomainObject, IModificationInfo
    {
        #region Constructors
        /// <summary>
        /// Constuctor
        /// </summary>
        public Activity()
        {
            // A new activity starts explicitly "not regarding anything", which replaces the
            // regarding set by the field initialiser.
            Regarding = new ActivityRegarding() { RegardingType = ActivityRegardingTypeIndicator.NoRegarding };
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Expiration date-time.
        /// </summary>
        public DateTime? ExpirationDateTime
        {
            get
            {
                if (Created != null && Created.DateTime != null)
                {
                    // Zero or negative days mean the activity never expires. For example, created
                    // 1 March with 30 days gives 31 March.
                    if (m_expirationDays > 0)
                    {
                        return Created.DateTime.Value.AddDays(m_expirationDays);
                    }
                }
                return null;
            }
        }

        internal bool CanEdit
        {
            // Throws if AccessRights has not been set, because it is read without a null check.
            get { return AccessRights.CanEdit; }
        }

        internal bool CanDelete
        {
            get { return AccessRights.CanDelete; }
        }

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
        /// Extended class indicator of the current activity.
        /// </summary>
        public ActivityClassType ExtendedClassIndicator { get; set; }

        /// <summary>
        /// Link state indicator of the current activity.
        /// </summary>
        public AppointmentLinkStateIndicator LinkStateIndicator { get; set; }

        /// <summary>
        /// Property that returns if the Activity is of type Synchronization
        /// </summary>
        public bool IsSynchronizing
        {
            get
            {
                // True only for a pending change whose appointment link is synchronized.
                if (ExtendedClassIndicator == ActivityClassType.PendingChange && LinkStateIndicator == AppointmentLinkStateIndicator.Synchronized)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// The value for the activity date and time.
        /// </summary>
        public DateTime? ActivityDateTime
        {
            get { return m_activityDateTime; }
            set { SetValue("ActivityDateTime", ref m_activityDateTime, value); }
        }

        /// <summary>
        /// The activity type.
        /// </summary>
        public ActivityType ActivityType
        {
            get { return m_activityType; }
            set { SetValue("ActivityType", ref m_activityType, value); }
        }

        /// <summary>
        /// The activity type group.
        /// </summary>
        public ActivityTypeGroup ActivityTypeGroup
        {
            get { return m_activityTypeGroup; }
            // The group is set only internally and is not change-tracked, so setting it never
            // marks the activity as pending.
            internal set { m_activityTypeGroup = value; }
        }

        /// <summary>
        /// Returns whether the activity is available to clients.
        /// </summary>
        public bool IsAvailableToClients
        {
            get { return m_availableToClients; }
            set { SetValue("IsAvailableToClients", ref m_availableToClients, value); }
        }

        /// <summary>
        /// The expiration days of the given activity.
        /// </summary>
        public int ExpirationDays
        {
            get { return m_expirationDays; }
            set { SetValue("ExpirationDays", ref m_expirationDays, value); }
        }

        /// <summary>
        /// Returns whether the activity has documents (i.e. e-mails and files).
        /// </summary>
        public bool HasDocuments
        {
            get { return m_hasDocuments; }
            internal set { m_hasDocuments = value; }
        }

        /// <summary>
        /// The notes for the activity.
        /// </summary>
        public string Notes
        {
            get { return m_notes; }
            set { SetValue("Notes", ref m_notes, value); }
        }

        /// <summary>
        /// The user who created this activity.
        /// </summary>
        public User Originator
        {
            get { return m_originator; }
            set { SetValue("Originator", ref m_originator, value); }
        }

        /// <summary>
        /// The regardings for the activity.
        /// </summary>
        public ActivityRegarding Regarding
        {
            get { return m_regarding; }
            set { SetValue("Regarding", ref m_regarding, value); }
        }

        /// <summary>
        /// Returns summary for the activity.
        /// </summary>
        public string Summary
        {
            get { return m_summary; }
            set { SetValue("Summary", ref m_summary, value); }
        }

        /// <summary>
        /// The activity access rights.
        /// </summary>
        public ActivityAccessRights AccessRights
        {
            get { return m_activityAccessRights; }
            set { SetValue("AccessRights", ref m_activityAccessRights, value); }
        }

        #endregion

        #region Private Members
        private DateTime? m_activityDateTime;
        private ActivityType m_activityType;
        private ActivityTypeGroup m_activityTypeGroup;
        private bool m_availableToClients;
        private int m_expirationDays;
        private bool m_hasDocuments;
        private string m_notes;
        private User m_originator;
        private ActivityRegarding m_regarding = new ActivityRegarding();
        private string m_summary;
        private ActivityAccessRights m_activityAccessRights;
        #endregion
    }
}
