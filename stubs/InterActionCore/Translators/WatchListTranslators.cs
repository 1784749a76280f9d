// Stands in for the core's watch list overloads of ServerObjectTranslator (ZalsaRen.InterAction.API.Core.Translators):
// watch list preferences between their 008 transport classes and the core models.
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Core.Translators
{
    public static partial class ServerObjectTranslator
    {
        public static WatchListPreferencesModel Translate(WatchListPreferencesData data)
        {
            return new WatchListPreferencesModel
            {
                IsWatchingMyContacts = data.IsWatchingMyContacts,
                IsWatchingContactsIKnow = data.IsWatchingContactsIKnow,
                DaysBack = data.DaysBack,
                DaysAhead = data.DaysAhead,
                FolderPreferences = data.WatchListFolderPreferences.Select(f => new WatchListFolderPreferencesModel
                {
                    Folder = new FolderModel { FolderId = DomainId.Parse(f.WatchedFolders.Id) },
                    IsWatched = f.IsWatched
                }).ToList(),
                ActivityTypeGroups = data.WatchedActivityTypeGroups.Select(g => new WatchListActivityTypeGroupPreferencesModel
                {
                    Group = new ActivityTypeGroupModel { Id = DomainId.Parse(g.ActivityTypeGroup.Id) },
                    ActivityTypes = g.WatchedActivityTypes.Select(t => new WatchListActivityTypePreferencesModel
                    {
                        ActivityType = new ActivityTypeModel { Id = DomainId.Parse(t.ActivityType.Id) },
                        IsWatched = t.IsWatched
                    }).ToList()
                }).ToList()
            };
        }

        public static WatchListPreferencesData Translate(WatchListPreferencesModel model)
        {
            return new WatchListPreferencesData
            {
                IsWatchingMyContacts = model.IsWatchingMyContacts,
                IsWatchingContactsIKnow = model.IsWatchingContactsIKnow,
                DaysBack = model.DaysBack,
                DaysAhead = model.DaysAhead,
                WatchListFolderPreferences = model.FolderPreferences.Select(f => new WatchListFolderPreferencesData
                {
                    WatchedFolders = Translate(new List<FolderModel> { f.Folder }).Single(),
                    IsWatched = f.IsWatched
                }).ToList(),
                WatchedActivityTypeGroups = model.ActivityTypeGroups.Select(g => new WatchListActivityTypeGroupPreferencesData
                {
                    ActivityTypeGroup = Translate(new List<ActivityTypeGroupModel> { g.Group }).Single(),
                    WatchedActivityTypes = g.ActivityTypes.Select(t => new WatchListActivityTypePreferencesData
                    {
                        ActivityType = Translate(new List<ActivityTypeModel> { t.ActivityType }).Single(),
                        IsWatched = t.IsWatched
                    }).ToList()
                }).ToList()
            };
        }
    }
}
