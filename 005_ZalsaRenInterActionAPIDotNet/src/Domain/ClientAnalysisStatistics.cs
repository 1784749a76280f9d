using System;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Domain
{
    /// <summary>
    /// The class used as a return class for GetClientAnalysisReport.
    /// </summary>
    public class ClientAnalysisStatistics : DomainObject
    {
        /// <summary>
        /// Gets or sets the month number for the summary reporting period.
        /// </summary>
        /// <value>The month number.</value>
        public int MonthNumber
        {
            // Plain auto-properties, so changes do not raise notification or set a pending action.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the year for the summary reporting period.
        /// </summary>
        /// <value>The year.</value>
        public int Year
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the client listing ID.
        /// </summary>
        /// <value>The client listing ID.</value>
        public DomainId ClientListingId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the number of relationships associated with the client listing.
        /// </summary>
        /// <value>The number of relationships.</value>
        public int NumberOfRelationships
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the number of activities associated with the client listing.
        /// </summary>
        /// <value>The number of activities.</value>
        public int NumberOfActivities
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the last activity date.
        /// </summary>
        /// <value>The last activity date.</value>
        public DateTime? LastActivityDate
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the last relationship date.
        /// </summary>
        /// <value>The last relationship date.</value>
        public DateTime? LastRelationshipDate
        {
            get;
            set;
        }
    }
}
