/*
 * Carries one row of client analysis statistics: for one listing and one month and year, the
 * number of activities and relationships and the date of the most recent of each.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    /// <summary>
    /// Contains the data that results from running client analysis statistics queries on InterAction contacts.
    /// </summary>
    public class ClientAnalysisStatisticsData
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string ListingId { get; set; }
        /// <summary>
        /// Month and Year are non-nullable ints, so a value that is never set reads as 0 rather
        /// than null.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public int Month { get; set; }
        [DataMember(IsRequired = false, Order = 1)]
        public int Year { get; set; }
        [DataMember(IsRequired = false, Order = 1)]
        public int ActivityCount { get; set; }
        /// <summary>
        /// The date is kept as a string, and nothing here parses or checks its format.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string LastActivityDate { get; set; }
        [DataMember(IsRequired = false, Order = 1)]
        public int RelationshipCount { get; set; }
        [DataMember(IsRequired = false, Order = 1)]
        public string LastRelationshipDate { get; set; }
    }

}
