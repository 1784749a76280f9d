using System;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Domain.Activities;
using ZalsaRen.InterAction.API.DotNet.Exceptions;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Appointments
{
    /// <summary>
    /// An appointment
    /// </summary>
    public class Appointment : DomainObject, IModificationInfo
    {
        #region Private Members

        private User m_Owner;
        /// <summary>
        /// New appointments start with the activity class set to Appointment and the link state set
        /// to FullyLinked until a caller or the server changes them.
        /// </summary>
        private ActivityClassType m_ActivityClassIndicator = ActivityClassType.Appointment;
        private string m_ExchangeServerID;
        private DateTime? m_appointmentStartDateTime;
        private DateTime? m_appointmentEndDateTime;
        private string m_appointmentLocation;
        private AppointmentLinkStateIndicator m_linkStateIndicator = AppointmentLinkStateIndicator.FullyLinked;
        private ActivityType m_activityType;
        private ActivityTypeGroup m_activityTypeGroup;
        private bool m_availableToClients;
        private int m_expirationDays;
        private bool m_hasDocuments;
        private string m_notes;
        private User m_originator;
        /// <summary>
        /// Regarding starts as an empty object instead of null, so callers can read it without a
        /// null check. Assigning null through the setter still stores null.
        /// </summary>
        private ActivityRegarding m_regarding = new ActivityRegarding();
        private string m_summary;
        private ActivityAccessRights m_accessRightsExtendedData;
        private string m_organizer;
        private string m_organizerDisplayName;

        #endregion

        #region Constructors and Finalizers

        /// <summary>
        /// Initializes a new instance of the Appointment class.
        /// </summary>
        public Appointment()
        { }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the date that an appointment expires.
        /// </summary>
        public DateTime? ExpirationDateTime
        {
            get
            {
                // The result is null when there is no creation time or when ExpirationDays is zero
                // or negative. For example, a creation time of 1 March with ExpirationDays 30
                // gives 31 March at the same time of day.
                if (Created != null && Created.DateTime != null)
                {
                    if (Created.DateTime != null && m_expirationDays > 0)
                    {
                        // AddDays keeps the DateTimeKind of the creation time, so the result is in
                        // the same time zone as Created.
                        return Created.DateTime.Value.AddDays(m_expirationDays);
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the create information.
        /// </summary>
        /// <value>The Create Information.</value>
        public ModificationInfo Created
        {
            // The creation and modification details are kept by the DomainObject base, not in
            // fields of this class.
            get { return GetCreatedInfo(); }
            internal set { SetCreatedInfo(value); }
        }

        /// <summary>
        /// Gets the last modification information.
        /// </summary>
        /// <value>The Last Modified information.</value>
        public ModificationInfo LastModified
        {
            get { return GetLastModifiedInfo(); }
            internal set { SetLastModifiedInfo(value); }
        }

        /// <summary>
        /// Gets the meeting start date and time for an appointment.
        /// </summary>
        public DateTime? AppointmentStartDateTimeGMT { get; internal set; }

        /// <summary>
        /// Gets the meeting end date and time for an appointment.
        /// </summary>
        public DateTime? AppointmentEndDateTimeGMT { get; internal set; }

        /// <summary>
        /// Gets or sets the meeting start date and time for an appointment.
        /// </summary>
        public DateTime? AppointmentStartDateTime
        {
            get
            {
                return m_appointmentStartDateTime;
            }
            set
            {
                // The change-tracking key is "AppointmentStartDate", not the property name.
                // Anything that reads the pending changes must use this key.
                this.SetValue("AppointmentStartDate", ref m_appointmentStartDateTime, value);
                // The GMT copy is set directly and is not tracked as a change, so only the local
                // value counts as a pending edit. ToUniversalTime treats an Unspecified kind as
                // local time, which shifts the value.
                AppointmentStartDateTimeGMT = value == null ? (DateTime?)null : value.Value.ToUniversalTime();
            }
        }

        /// <summary>
        /// Gets or sets the meeting end date and time for an appointment.
        /// </summary>
        public DateTime? AppointmentEndDateTime
        {
            get
            {
                return m_appointmentEndDateTime;
            }
            set
            {
                // The tracked key is "AppointmentEndDate". The GMT value is recalculated in the
                // same way as the start time.
                this.SetValue("AppointmentEndDate", ref m_appointmentEndDateTime, value);
                AppointmentEndDateTimeGMT = value == null ? (DateTime?)null : value.Value.ToUniversalTime();
            }
        }

        /// <summary>
        /// Gets or sets the meeting location for an appointment.
        /// </summary>
        public string AppointmentLocation
        {
            get
            {
                return m_appointmentLocation;
            }
            set
            {
                this.SetValue("AppointmentLocation", ref m_appointmentLocation, value);
            }
        }

        /// <summary>
        /// Gets or sets the appointment link state indicator for an appointment.
        /// </summary>
        public AppointmentLinkStateIndicator  LinkStateIndicator  
        {
            get
            {
                return m_linkStateIndicator;
            }
            set
            {
                this.SetValue("LinkStateIndicator", ref m_linkStateIndicator, value);
            }
        }

        /// <summary>
        /// Gets or sets the activity type of an appointment.
        /// </summary>
        public ActivityType ActivityType
        {
            get
            {
                return m_activityType;
            }
            set
            {
                this.SetValue("ActivityType", ref m_activityType, value);
            }
        }

        /// <summary>
        /// Gets or sets the activity type group of an appointment.
        /// </summary>
        public ActivityTypeGroup ActivityTypeGroup
        {
            get
            {
                return m_activityTypeGroup;
            }
            internal set
            {
                this.SetValue("ActivityTypeGroup", ref m_activityTypeGroup, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the appointment is available to clients.
        /// </summary>
        public bool IsAvailableToClients
        {
            get
            {
                return m_availableToClients;
            }
            set
            {
                this.SetValue("IsAvailableToClients", ref m_availableToClients, value);
            }
        }

        /// <summary>
        /// Gets or sets the number of days before an appointment expires.
        /// </summary>
        public int ExpirationDays
        {
            get
            {
                return m_expirationDays;
            }
            set
            {
                this.SetValue("ExpirationDays", ref m_expirationDays, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether documents are associated with an appointment.
        /// </summary>
        public bool HasDocuments
        {
            get
            {
                return m_hasDocuments;
            }
            internal set
            {
               // This field is set directly, without SetValue, so changing it never marks the
               // appointment as needing an update.
               m_hasDocuments = value;
            }
        }

        /// <summary>
        /// Gets or sets user notes for an appointment.
        /// </summary>
        public string Notes
        {
            get
            {
                return m_notes;
            }
            set
            {
                this.SetValue("Notes", ref m_notes, value);
            }
        }

        /// <summary>
        /// Gets or sets the originator of an appointment.
        /// </summary>
        public User Originator
        {
            get
            {
                return m_originator;
            }
            set
            {
                this.SetValue("Originator", ref m_originator, value);
            }
        }

        /// <summary>
        /// Gets or sets regarding value for an appointment.
        /// </summary>
        public ActivityRegarding Regarding
        {
            get
            {
                return m_regarding;
            }
            set
            {
                this.SetValue("Regarding", ref m_regarding, value);
            }
        }

        /// <summary>
        /// Gets or sets the subject summary for an appointment.
        /// </summary>
        public string Summary
        {
            get
            {
                return m_summary;
            }
            set
            {
                this.SetValue("Summary", ref m_summary, value);
            }
        }

        /// <summary>
        /// Gets or sets the organizer of an appointment.
        /// </summary>
        public string Organizer
        {
            get
            {
                return m_organizer;
            }
            set
            {
                this.SetValue("Organizer", ref m_organizer, value);
            }
        }

        /// <summary>
        /// Gets or sets the organizer display name of the appointment.
        /// </summary>
        public string OrganizerDisplayName
        {
            get
            {
                return m_organizerDisplayName;
            }
            set
            {
                this.SetValue("OrganizerDisplayName", ref m_organizerDisplayName, value);
            }
        }

        /// <summary>
        /// Gets or sets the ActivityAccessRights of an appointment.
        /// </summary>
        public ActivityAccessRights AccessRightsExtendedData
        {
            get
            {
                return m_accessRightsExtendedData;
            }
            set
            {
                this.SetValue("AccessRightsExtendedData", ref m_accessRightsExtendedData, value);
            }
        }

        /// <summary>
        /// Gets or sets the Owner of an Appointment.
        /// </summary>
        public User Owner
        {
            get
            {
                return m_Owner;
            }
            set
            {
                this.SetValue("Owner", ref m_Owner, value);
            }
        }

        /// <summary>
        /// Gets or sets the Exchange Server ID.
        /// </summary>
        public string ExchangeServerId
        {
            get
            {
                return m_ExchangeServerID;
            }
            set
            {
                // The tracked key keeps the "ID" capitalisation even though the property is named
                // ExchangeServerId.
                this.SetValue("ExchangeServerID", ref m_ExchangeServerID, value);
            }
        }

        /// <summary>
        /// Gets or sets the ActivityClassIndicator of an appointment.
        /// </summary>
        public ActivityClassType ActivityClassIndicator
        {
            get
            {
                return m_ActivityClassIndicator;
            }
            set
            {
                this.SetValue("ActivityClassIndicator", ref m_ActivityClassIndicator, value);
            }
        }
        #endregion
    }
}
