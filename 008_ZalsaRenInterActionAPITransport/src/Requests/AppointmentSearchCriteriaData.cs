using System;
using System.Runtime.Serialization;
using System.Text;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// Criteria used in searching Appointments.
    /// </summary>
    [DataContract(Name = "AppointmentSearchCriteriaData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class AppointmentSearchCriteriaData : TransportDataObject
    {
        #region DataMembers

        /// <summary>
        /// A unique id for a Appointment
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public String Id { get; set; }

        /// <summary>
        /// The Appointment Summary
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public String Summary { get; set; }

        /// <summary>
        /// The Appointment's Activity Type Id
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public String ActivityTypeId { get; set; }

        /// <summary>
        /// The Appointment's Activity Type Group Id
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public String ActivityTypeGroupId { get; set; }

        /// <summary>
        /// The Appointment's Originator Id
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public String OriginatorId { get; set; }

        /// <summary>
        /// The Appointment's Start Date range
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public SimpleDateRangeData AppointmentStartDateRange { get; set; }

        /// <summary>
        /// The Appointment's End Date range
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public SimpleDateRangeData AppointmentEndDateRange { get; set; }

        /// <summary>
        /// A bit indicator for the Appointment's Availability to Clients
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public Boolean? IsAvailableToClients { get; set; }

        /// <summary>
        /// A unique id for a project
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public String ProjectId { get; set; }

        /// <summary>
        /// A unique id of a folder (user foldr, firm folder, or institution folder)
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public String FolderId { get; set; }

        /// <summary>
        /// A unique id for a contact
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public String ContactId { get; set; }

        /// <summary>
        /// The Appointment Organizer User (full name) 
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public String Organizer { get; set; }

        /// <summary>
        /// FALSE value means to search for the Appointment Subjects the value is contained in (default), otherwise it only matches in the beginning of the names.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public Boolean? StartsWithSearch { get; set; }

        /// <summary>
        /// And/Or option for searches involving both contact and project.
        /// Available values - "AND" and "OR". "AND" is the default
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public String ActivityRegardingSearchType { get; set; }

        /// <summary>
        /// The group (i.e., folder, user, etc.) of the search to be loaded.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public String OwnerId { get; set; }

        /// <summary>
        /// The Exchange Server identifier associated to the Appointment.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public String ExchangeServerId { get; set; }

        /// <summary>
        /// Indicator of Activity Class
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public String ActivityClassIndicator { get; set; }

        #endregion

        #region object method overrides

        /// <summary>
        /// Returns a formatted string of the class' properties.
        /// </summary>
        /// <returns>A formatted string of the class' properties.</returns>
        public override String ToString()
        {
            // The builder is local, so each ToString call produces its own independent summary of
            // the current property values.
            var sb = new StringBuilder();

            // Each Append call takes the value, a literal label and a bracket style. The labels
            // are plain strings, so a property rename leaves the log text unchanged until this
            // label is edited too.
            StringBuilderTools.Append(sb, Id, "Id", BracketIndicator.Square);
            StringBuilderTools.Append(sb, Summary, "Summary", BracketIndicator.Square);
            StringBuilderTools.Append(sb, ActivityTypeId, "ActivityTypeId", BracketIndicator.Square);
            StringBuilderTools.Append(sb, ActivityTypeGroupId, "ActivityTypeGroupId", BracketIndicator.Square);
            StringBuilderTools.Append(sb, OriginatorId, "OriginatorId", BracketIndicator.Square);
            // The two date ranges pass BracketIndicator.None while every scalar member passes
            // Square. They are complex SimpleDateRangeData objects and are left to the formatting
            // the shared helper gives them.
            StringBuilderTools.Append(sb, AppointmentStartDateRange, "AppointmentStartDateRange", BracketIndicator.None);
            StringBuilderTools.Append(sb, AppointmentEndDateRange, "AppointmentEndDateRange", BracketIndicator.None);
            // IsAvailableToClients and StartsWithSearch are nullable booleans. An unset value
            // means the caller did not filter on it, which is a different request from an explicit
            // FALSE.
            StringBuilderTools.Append(sb, IsAvailableToClients, "IsAvailableToClients", BracketIndicator.Square);
            StringBuilderTools.Append(sb, ProjectId, "ProjectId", BracketIndicator.Square);
            StringBuilderTools.Append(sb, FolderId, "FolderId", BracketIndicator.Square);
            StringBuilderTools.Append(sb, ContactId, "ContactId", BracketIndicator.Square);
            // StartsWithSearch decides between prefix and contains matching on the Appointment
            // subjects, so logging it explains why two searches with the same Summary text can
            // return different rows.
            StringBuilderTools.Append(sb, StartsWithSearch, "StartsWithSearch", BracketIndicator.Square);
            // ActivityRegardingSearchType is free text whose documented values are "AND" and "OR".
            // It is logged exactly as received, so a value with the wrong case or spelling shows
            // up here unchanged.
            StringBuilderTools.Append(sb, ActivityRegardingSearchType, "ActivityRegardingSearchType", BracketIndicator.Square);
            StringBuilderTools.Append(sb, OwnerId, "OwnerId", BracketIndicator.Square);
            StringBuilderTools.Append(sb, ExchangeServerId, "ExchangeServerId", BracketIndicator.Square);
            // The appends run in a fixed order, so log lines for different requests can be
            // compared field by field. Keep new entries in a stable position.
            return sb.ToString();
        }

        #endregion object method overrides
    }
}
