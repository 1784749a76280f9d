/*
 * Returns watched activities with related contacts, a total count and a next-page flag, counting
 * only the activity list through GetItemCount.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Obsolete makes the compiler warn with this message at each use of the type; it does not
    /// change how the type serializes.
    /// </summary>
    [Obsolete("FindWatchedActivities is obsolete.  FindContactAlerts should be used instead")]
    [DataContract(Namespace = REITransport.V1Namespace, Name = "FindWatchedActivitiesResponse")]
    public class FindWatchedActivitiesResponse : BaseResponse
    {
        #region Properties

        [DataMember(IsRequired = false, Order = 1)]
        public List<WatchedActivitiesData> WatchedActivities { get; set; }

        /// <summary>
        /// Carried next to WatchedActivities and left out of GetItemCount.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<ContactData> Contacts { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public int? TotalCount { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool HasNextPage { get; set; }

        #endregion

        /// <summary>
        /// Counts WatchedActivities only: 8 activities with 3 contacts give 8, and a missing list
        /// gives null.
        /// </summary>
        public override int? GetItemCount()
        {
            if (this.WatchedActivities == null)
            {
                return null;
            }
            else
            {
                return this.WatchedActivities.Count;
            }
        }
    }
}
