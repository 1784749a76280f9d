using System;
using System.Runtime.Serialization;
using System.Text;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// Criteria used in searching Activities.
    /// </summary>
    [DataContract(Name = "ActivitySearchCriteriaData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class ActivitySearchCriteriaData : TransportDataObject
    {
        #region DataMembers

        /// <summary>
        /// A unique id for a Activity
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public String Id { get; set; }

        /// <summary>
        /// The Activity Summary
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public String Summary { get; set; }

        /// <summary>
        /// The Activity's Date range
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public SimpleDateRangeData ActivityDateRange { get; set; }

        /// <summary>
        /// The Activity's Activity Type Id
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public String ActivityTypeId { get; set; }

        /// <summary>
        /// The Activity's Activity Type Group Id
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public String ActivityTypeGroupId { get; set; }

        /// <summary>
        /// The Activity's Originator Id
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public String OriginatorId { get; set; }

        /// <summary>
        /// A bit indicator for the Activity's Availability to Clients
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public Boolean? IsAvailableToClients { get; set; }

        /// <summary>
        /// A unique id for a project
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public String ProjectId { get; set; }

        /// <summary>
        /// A unique id of a folder (user folder, firm folder, or institution folder)
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public String FolderId { get; set; }

        /// <summary>
        /// A unique id for a contact
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public String ContactId { get; set; }

        /// <summary>
        /// And/Or option for searches involving both contact and project.
        /// Available values - "AND" and "OR". "AND" is the default
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public String ActivityRegardingSearchType { get; set; }

        /// <summary>
        /// FALSE value means to search for the Activity Subjects the value is contained in (default), otherwise it only matches in the beginning of the names.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public Boolean? StartsWithSearch { get; set; }
        #endregion

        #region object method overrides

        /// <summary>
        /// Returns a formatted string of the class' properties.
        /// </summary>
        /// <returns>A formatted string of the class' properties.</returns>
        public override String ToString()
        {
            // A new builder on every call means the summary always reflects the property values at
            // the moment of logging.
            var sb = new StringBuilder();

            // The labels passed here are literal strings. Renaming a DataMember property changes
            // neither the wire name nor this label unless both are edited.
            StringBuilderTools.Append(sb, Id, "Id", BracketIndicator.Square);
            StringBuilderTools.Append(sb, Summary, "Summary", BracketIndicator.Square);
            // ActivityDateRange is a SimpleDateRangeData object and passes BracketIndicator.None,
            // unlike the Square used for the scalar string and boolean members.
            StringBuilderTools.Append(sb, ActivityDateRange, "ActivityDateRange", BracketIndicator.None);
            StringBuilderTools.Append(sb, ActivityTypeId, "ActivityTypeId", BracketIndicator.Square);
            StringBuilderTools.Append(sb, ActivityTypeGroupId, "ActivityTypeGroupId", BracketIndicator.Square);
            StringBuilderTools.Append(sb, OriginatorId, "OriginatorId", BracketIndicator.Square);
            // IsAvailableToClients is nullable: unset means no filter on client availability,
            // while FALSE asks only for unavailable Activities.
            StringBuilderTools.Append(sb, IsAvailableToClients, "IsAvailableToClients", BracketIndicator.Square);
            StringBuilderTools.Append(sb, ProjectId, "ProjectId", BracketIndicator.Square);
            StringBuilderTools.Append(sb, FolderId, "FolderId", BracketIndicator.Square);
            StringBuilderTools.Append(sb, ContactId, "ContactId", BracketIndicator.Square);
            // ActivityRegardingSearchType is logged as the raw string. Its documented values are
            // "AND" and "OR" for combining the contact and project filters.
            StringBuilderTools.Append(sb, ActivityRegardingSearchType, "ActivityRegardingSearchType", BracketIndicator.Square);
            StringBuilderTools.Append(sb, StartsWithSearch, "StartsWithSearch", BracketIndicator.Square);
            // The appends follow a fixed order, so summaries of different requests line up when
            // compared in logs.
            return sb.ToString();
        }

        #endregion object method overrides
    }
}
