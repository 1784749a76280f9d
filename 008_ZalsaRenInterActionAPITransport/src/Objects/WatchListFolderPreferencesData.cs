/*
 * Pairs a watched flag with a folder; WatchedFolders holds a single FolderData, not a collection.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Name = "WatchListFolderPreferencesData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class WatchListFolderPreferencesData : TransportDataObject
    {
        [DataMember(IsRequired = false, Order = 1)]
        public bool IsWatched { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public FolderData WatchedFolders { get; set; }
    }
}
