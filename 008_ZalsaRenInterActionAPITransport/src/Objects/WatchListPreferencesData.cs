/*
 * Holds a full watch-list setup: nullable flags for watching one's own contacts and known
 * contacts, a days-back and days-ahead window, and lists of folder and activity-type-group
 * preferences.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Name = "WatchListPreferencesData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class WatchListPreferencesData : TransportDataObject
    {
        public WatchListPreferencesData()
        {
            WatchListFolderPreferences = new List<WatchListFolderPreferencesData>();
            // Both lists start empty when built with new; a serializer that skips constructors
            // leaves either one null if its element is absent.
            WatchedActivityTypeGroups = new List<WatchListActivityTypeGroupPreferencesData>();
        }

        /// <summary>
        /// Nullable, like the day counts below, so a message can leave a setting unspecified (null)
        /// instead of sending false or 0.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsWatchingMyContacts { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsWatchingContactsIKnow { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public int? DaysBack { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public int? DaysAhead { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public List<WatchListFolderPreferencesData> WatchListFolderPreferences { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public List<WatchListActivityTypeGroupPreferencesData> WatchedActivityTypeGroups { get; set; }
    }
}
