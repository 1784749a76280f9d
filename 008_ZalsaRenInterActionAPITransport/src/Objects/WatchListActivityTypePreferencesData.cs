/*
 * Pairs an activity type with a watched flag; an omitted flag deserializes as false, not as unset.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Name = "WatchListActivityTypePreferencesData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class WatchListActivityTypePreferencesData : TransportDataObject
    {
        [DataMember(IsRequired = false, Order = 1)]
        public bool IsWatched { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public ActivityTypeData ActivityType { get; set; }
    }
}
