/*
 * Holds filters for watch list preferences: an include-list string plus lists of folder ids to
 * include and to exclude.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Transport.Objects;


namespace ZalsaRen.InterAction.API.Transport.Requests
{
    [DataContract(Name = "WatchListPreferencesSearchCriteriaData", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class WatchListPreferencesSearchCriteriaData : TransportDataObject
    {

        /// <summary>
        /// Starts both folder lists empty for callers that build the object in code.
        /// DataContractSerializer does not run constructors, so a received message that lacks a
        /// list yields null for it.
        /// </summary>
        public WatchListPreferencesSearchCriteriaData()
        {
            IncludedFolderIds = new List<string>();
            ExcludedFolderIds = new List<string>();
        }

        [DataMember(IsRequired = false, Order = 1)]
        public string WatchListIncludeList { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public List<string> IncludedFolderIds { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public List<string> ExcludedFolderIds { get; set; }

    }
}
