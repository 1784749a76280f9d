using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    /// <summary>
    /// Appointments are a type of activity that are displayed on your InterAction calendar.
    /// </summary>
    [DataContract(Name = "AppointmentData", Namespace = TransportData.Constants.NamespaceData)]
    public class AppointmentData : TransportDataObject
    {
        #region Properties

        /// <summary>
        /// Every member here shares Order 1, so the serializer writes them alphabetically by name.
        /// Renaming a property changes both its element name and its position on the wire.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        /// <summary>
        /// Date and time values travel as plain strings. This class never parses or checks their
        /// format.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string AppointmentStartDateTime { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string AppointmentEndDateTime { get; set; }

        /// <summary>
        /// The GMT variants are separate members. Nothing here derives them from the local values
        /// or keeps the two in step.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string AppointmentStartDateTimeGMT { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string AppointmentEndDateTimeGMT { get; set; }

        /// <summary>
        /// Get or set the Activity
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string ActivityTypeId { get; set; }
        /// <summary>
        /// Get or set the Activity Group of the Activity
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string ActivityTypeGroupId { get; set; }
        /// <summary>
        /// Get or set the availability
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsAvailableToClients { get; set; }
        /// <summary>
        /// Get or set the length to keep this activity
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public int? ExpirationDays { get; set; }
        /// <summary>
        /// Get or set hasDocuments status
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? HasDocuments { get; set; }
        /// <summary>
        /// Get or set the Notes
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string Notes { get; set; }
        /// <summary>
        /// Get or set the Userid of the originator of this activity.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string OriginatorId { get; set; }

        /// <summary>
        /// IsRequired is false, so an incoming message without this element leaves it null. Callers
        /// must check for null before reading it.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public ActivityRegardingData Regarding { get; set; }
        /// <summary>
        /// Get or set Summary
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string Summary { get; set; }
        /// <summary>
        /// Get or set access rights.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public ActivityAccessRightsData AccessRights { get; set; }

        ///<summary>
        /// Get or set appointment location. 
        ///</summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string AppointmentLocation { get; set; }

        /// <summary>
        /// This indicator and the other free-form string codes are passed through unchanged. No set
        /// of allowed values is enforced here.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string LinkStateIndicator { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string CreateDateTime { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string CreateId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string LastEditDateTime { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string LastEditId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string OwnerId { get; set; }

        ///<summary>
        /// Represents external activity id for exchange appointments as a store.
        ///</summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string ExchangeServerId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ActivityClassIndicator { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Organizer { get; set; }

        /// <summary>
        /// Gets or sets the organizer display name.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string OrganizerDisplayName { get; set; }

        /// <summary>
        /// Carried as a string and read by whoever processes the message. This class attaches no
        /// meaning to it.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string UpdateAction { get; set; }
        #endregion
    }
}
