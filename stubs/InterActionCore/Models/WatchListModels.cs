// Stands in for the core's watch list models (ZalsaRen.InterAction.API.Core.Models): a user's watch list
// preferences (contacts, days, watched folders and activity types) and the criteria they are read with.
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.Core.Models
{
    public class WatchListPreferencesModel
    {
        public bool? IsWatchingMyContacts { get; set; }
        public bool? IsWatchingContactsIKnow { get; set; }
        public int? DaysBack { get; set; }
        public int? DaysAhead { get; set; }
        public List<WatchListFolderPreferencesModel> FolderPreferences { get; set; } = new List<WatchListFolderPreferencesModel>();
        public List<WatchListActivityTypeGroupPreferencesModel> ActivityTypeGroups { get; set; } = new List<WatchListActivityTypeGroupPreferencesModel>();
    }

    public class WatchListFolderPreferencesModel
    {
        public FolderModel Folder { get; set; }
        public bool IsWatched { get; set; }
    }

    public class WatchListActivityTypeGroupPreferencesModel
    {
        public ActivityTypeGroupModel Group { get; set; }
        public List<WatchListActivityTypePreferencesModel> ActivityTypes { get; set; } = new List<WatchListActivityTypePreferencesModel>();
    }

    public class WatchListActivityTypePreferencesModel
    {
        public ActivityTypeModel ActivityType { get; set; }
        public bool IsWatched { get; set; }
    }

    public class WatchListPreferencesSearchCriteria
    {
        public WatchListPreferencesSearchCriteria(WatchListPreferencesSearchCriteriaData data)
        {
            IncludeList = ExtensibleEnum<WatchListIncludeListFlags>.Parse(data.WatchListIncludeList);
            IncludedFolderIds = (data.IncludedFolderIds ?? new List<string>()).Select(DomainId.Parse).ToList();
            ExcludedFolderIds = (data.ExcludedFolderIds ?? new List<string>()).Select(DomainId.Parse).ToList();
        }

        public WatchListIncludeListFlags IncludeList { get; }
        public List<DomainId> IncludedFolderIds { get; }
        public List<DomainId> ExcludedFolderIds { get; }
    }
}
