// Stands in for the core's WatchListDirector: each user's watch list preferences kept in memory by user id
// (watched folders of the folder director, watchable activity types of the activity type directors).
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Data;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class CoreDirectors
    {
        public WatchListDirector WatchListDirector => new WatchListDirector(m_Request);
    }

    public class WatchListDirector
    {
        /// <summary>What a user has chosen; a user with no entry has the defaults.</summary>
        internal class StoredPreferences
        {
            public bool IsWatchingMyContacts { get; set; } = true;
            public bool IsWatchingContactsIKnow { get; set; }
            public int DaysBack { get; set; } = 7;
            public int DaysAhead { get; set; } = 7;
            public HashSet<DomainId> WatchedFolderIds { get; } = new HashSet<DomainId>();
            public HashSet<DomainId> WatchedActivityTypeIds { get; } = new HashSet<DomainId>();
        }

        internal static readonly Dictionary<DomainId, StoredPreferences> Preferences = new Dictionary<DomainId, StoredPreferences>();

        private readonly CoreRequest m_Request;

        public WatchListDirector(CoreRequest request)
        {
            m_Request = request;
        }

        /// <summary>
        /// The signed-in user's preferences over the folders the include flags name (all or the frequently used
        /// ones, plus the included and less the excluded ids), every activity type group with its watchable types,
        /// and the contact choices when the flags include contact types.
        /// </summary>
        public WatchListPreferencesModel FindMyWatchListPreferences(WatchListPreferencesSearchCriteria criteria)
        {
            StoredPreferences stored = Get(m_Request.Session.UserIDAsDomainId);
            bool contactTypes = criteria.IncludeList.HasFlag(WatchListIncludeListFlags.AllContactTypes);
            var result = new WatchListPreferencesModel
            {
                IsWatchingMyContacts = contactTypes ? stored.IsWatchingMyContacts : (bool?)null,
                IsWatchingContactsIKnow = contactTypes ? stored.IsWatchingContactsIKnow : (bool?)null,
                DaysBack = stored.DaysBack,
                DaysAhead = stored.DaysAhead
            };
            IEnumerable<FolderModel> folders = Enumerable.Empty<FolderModel>();
            if (criteria.IncludeList.HasFlag(WatchListIncludeListFlags.AllWorkingLists))
            {
                folders = FolderDirector.Folders.All();
            }
            else if (criteria.IncludeList.HasFlag(WatchListIncludeListFlags.FrequentlyUsedWorkingLists))
            {
                folders = new FolderDirector(m_Request).FindFolders(new FolderSearchCriteriaModel(new FolderSearchCriteriaData { IsFrequentlyUsed = true }), null, null, null).Folders;
            }
            folders = folders.Concat(criteria.IncludedFolderIds.Select(FolderDirector.Folders.Get).Where(f => f != null));
            result.FolderPreferences = folders.Where(f => !criteria.ExcludedFolderIds.Contains(f.FolderId)).GroupBy(f => f.FolderId).Select(g => g.First())
                .OrderBy(f => f.Name).Select(f => new WatchListFolderPreferencesModel { Folder = f, IsWatched = stored.WatchedFolderIds.Contains(f.FolderId) }).ToList();
            List<ActivityTypeModel> types = ActivityTypeDirector.Table.All().Where(t => t.IsWatchable == true).ToList();
            result.ActivityTypeGroups = new ActivityTypeGroupDirector(m_Request).FindActivityTypeGroups(null).Select(g => new WatchListActivityTypeGroupPreferencesModel
            {
                Group = g,
                ActivityTypes = types.Where(t => t.GroupId == g.Id).OrderBy(t => t.Name)
                    .Select(t => new WatchListActivityTypePreferencesModel { ActivityType = t, IsWatched = stored.WatchedActivityTypeIds.Contains(t.Id) }).ToList()
            }).ToList();
            return result;
        }

        /// <summary>Values left out keep their stored ones; each folder and activity type sent is watched or not as sent.</summary>
        public void UpdateWatchListPreferences(DomainId userId, WatchListPreferencesModel model)
        {
            CheckUser(userId);
            foreach (var folder in model.FolderPreferences.Where(f => FolderDirector.Folders.Get(f.Folder.FolderId) == null))
            {
                InputIdNotFoundInDatabaseException.Throw("Folder Id", folder.Folder.FolderId);
            }
            foreach (var type in model.ActivityTypeGroups.SelectMany(g => g.ActivityTypes).Where(t => ActivityTypeDirector.Table.Find(t.ActivityType.Id) == null))
            {
                InputIdNotFoundInDatabaseException.Throw("Activity Type Id", type.ActivityType.Id);
            }
            lock (Preferences)
            {
                StoredPreferences stored = Get(userId);
                Preferences[userId] = stored;
                stored.IsWatchingMyContacts = model.IsWatchingMyContacts ?? stored.IsWatchingMyContacts;
                stored.IsWatchingContactsIKnow = model.IsWatchingContactsIKnow ?? stored.IsWatchingContactsIKnow;
                stored.DaysBack = model.DaysBack ?? stored.DaysBack;
                stored.DaysAhead = model.DaysAhead ?? stored.DaysAhead;
                foreach (var folder in model.FolderPreferences)
                {
                    Watch(stored.WatchedFolderIds, folder.Folder.FolderId, folder.IsWatched);
                }
                foreach (var type in model.ActivityTypeGroups.SelectMany(g => g.ActivityTypes))
                {
                    Watch(stored.WatchedActivityTypeIds, type.ActivityType.Id, type.IsWatched);
                }
            }
        }

        /// <summary>Back to the defaults.</summary>
        public void ResetWatchListPreferences(DomainId userId)
        {
            CheckUser(userId);
            lock (Preferences)
            {
                Preferences.Remove(userId);
            }
        }

        private static void Watch(HashSet<DomainId> watched, DomainId id, bool isWatched)
        {
            if (isWatched)
            {
                watched.Add(id);
            }
            else
            {
                watched.Remove(id);
            }
        }

        private static StoredPreferences Get(DomainId userId)
        {
            lock (Preferences)
            {
                StoredPreferences stored;
                return Preferences.TryGetValue(userId, out stored) ? stored : new StoredPreferences();
            }
        }

        private static void CheckUser(DomainId userId)
        {
            if (CoreDataStore.FindUser(userId) == null)
            {
                throw new SimpleErrorCodeException(ErrorCode.InvalidUserId);
            }
        }
    }
}
