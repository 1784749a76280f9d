/*
 * Holds watch settings for one activity type group: the group itself plus a watched flag for each
 * activity type in it.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Name = "WatchListActivityTypeGroupPreferencesData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class WatchListActivityTypeGroupPreferencesData : TransportDataObject
    {
        public WatchListActivityTypeGroupPreferencesData()
        {
            // Starts empty when built with new; a serializer that skips constructors leaves it
            // null when the element is absent.
            WatchedActivityTypes = new List<WatchListActivityTypePreferencesData>();
        }

        [DataMember(IsRequired = false, Order = 1)]
        public ActivityTypeGroupData ActivityTypeGroup { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public List<WatchListActivityTypePreferencesData> WatchedActivityTypes { get; set; }
    }
}
