/*
 * Holds a date range and a list of activity types for the obsolete watched-activity search. The
 * Obsolete attribute directs callers to FindContactAlerts, and the class has neither a base type
 * nor a ToString of its own.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport;
using ZalsaRen.InterAction.API.Transport.Objects;


namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// Deprecated search criteria for watched activities.
    /// </summary>
    [DataContract(Name = "WatchedActivitySearchCriteriaData", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    [Obsolete("FindWatchedActivities is obsolete.  FindContactAlerts should be used instead")]
    public class WatchedActivitySearchCriteriaData
    {
        [DataMember(IsRequired = false, Order = 1)]
        public SimpleDateRangeData ActivityDateRange { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public List<ActivityTypeData> ActivityTypeList { get; set; }
    }
}
