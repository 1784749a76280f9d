// Stands in for the core's ActivityDirector (ZalsaRen.InterAction.API.Core.Directors): activities kept in
// memory with the contacts linked to them; added, found (by criteria, by the text of an advanced search, or
// as the watched activities of the user's contacts), updated and deleted.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Data;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class CoreDirectors
    {
        public ActivityDirector ActivityDirector => new ActivityDirector(m_Request);
    }

    public class ActivityDirector
    {
        internal static readonly ModelStore<ActivityModel> Activities = new ModelStore<ActivityModel>(20000);

        private readonly CoreRequest m_Request;

        public ActivityDirector(CoreRequest request)
        {
            m_Request = request;
        }

        public class FindActivitiesResult
        {
            public List<ActivityModel> Activities { get; set; }
            public List<ProjectModel> Projects { get; set; }
            public List<UserModel> Originators { get; set; }
            public int? TotalCount { get; set; }
            public bool HasAnotherPage { get; set; }
        }

        public class FindWatchedActivitiesResult
        {
            public List<WatchedActivityModel> WatchedActivities { get; set; }
            public List<ContactModel> Contacts { get; set; }
            public int? TotalCount { get; set; }
            public bool HasAnotherPage { get; set; }
        }

        /// <summary>Stores the activity, originated by the user unless it names another, with the given contacts.</summary>
        public DomainId AddActivity(ActivityModel model, List<DomainId> contactIds)
        {
            CheckContactsExist(contactIds);
            Stamp(m_Request, model, true);
            model.ActivityTypeGroupId = model.ActivityTypeGroupId ?? ActivityTypeDirector.Table.Find(model.ActivityTypeId)?.GroupId;
            model.OriginatorId = model.OriginatorId ?? m_Request.Session.UserIDAsDomainId;
            model.Contacts = new List<ActivityContactInformationModel>();
            model.Id = Activities.Add(model);
            AddContactsToActivity(model.Id, contactIds);
            return model.Id;
        }

        /// <summary>Fields the update leaves unset keep their stored values.</summary>
        public void UpdateActivity(ActivityModel model)
        {
            ActivityModel stored = Get(model.Id);
            CopySetFields(model, stored);
            Stamp(m_Request, stored, false);
        }

        public void DeleteActivity(DomainId activityId)
        {
            if (!Activities.Remove(activityId))
            {
                RaiseInvalidIdError(activityId);
            }
        }

        public void RaiseInvalidIdError(DomainId id)
        {
            InputIdNotFoundInDatabaseException.Throw("Id", id);
        }

        /// <summary>Links each contact once; an unknown contact stops the call before any link is made.</summary>
        public void AddContactsToActivity(DomainId activityId, List<DomainId> contactIds)
        {
            ActivityModel activity = Get(activityId);
            CheckContactsExist(contactIds);
            lock (activity.Contacts)
            {
                foreach (DomainId contactId in contactIds.Where(id => activity.Contacts.All(c => c.ContactId != id)).Distinct())
                {
                    activity.Contacts.Add(new ActivityContactInformationModel { ContactId = contactId, ContactAddedToActivityDateTime = Now() });
                }
            }
        }

        public void RemoveContactsFromActivity(DomainId activityId, List<DomainId> contactIds)
        {
            ActivityModel activity = Get(activityId);
            lock (activity.Contacts)
            {
                activity.Contacts.RemoveAll(c => contactIds.Contains(c.ContactId));
            }
        }

        public FindActivitiesResult FindActivities(ActivitySearchCriteriaModel criteria, ActivityReturnOptionsModel returnOptions, SimpleSortModel sortContext, PagingOptionsModel pagingOptions)
        {
            var found = Activities.All().Where(a => Matches(a, criteria, a.Contacts.Select(c => c.ContactId)) && InRange(a.ActivityDateTime, criteria.ActivityDateRange));
            return Page(found, returnOptions?.IncludeNotes, returnOptions?.IncludeTotalCount, sortContext, pagingOptions);
        }

        /// <summary>Activities whose summary or notes hold the text of the expression.</summary>
        public FindActivitiesResult FindActivitiesAdvanced(ActivityAdvancedSearchModel search, ActivityAdvancedSearchOptionsModel options, ActivityReturnOptionsModel returnOptions, PagingOptionsModel pagingOptions, SimpleSortModel sortContext)
        {
            var found = Activities.All().Where(a => Contains(a.Summary, search.Expression) || Contains(a.Notes, search.Expression));
            return Page(found, returnOptions?.IncludeNotes, returnOptions?.IncludeTotalCount, sortContext, pagingOptions);
        }

        /// <summary>
        /// Activities of watchable types (of the types the user's watch list preferences watch, when it names any)
        /// linked to the contacts in the user's collection (the user's own contacts and the firm contacts they were
        /// copied from) while the preferences watch them, in the date range given (else from the preferences' days
        /// back to their days ahead) and of the types given.
        /// </summary>
        public FindWatchedActivitiesResult FindWatchedActivities(WatchedActivitySearchCriteriaModel criteria, ActivityReturnOptionsModel returnOptions, SimpleSortModel sortContext, PagingOptionsModel pagingOptions)
        {
            DomainId userId = m_Request.Session.UserIDAsDomainId;
            WatchListDirector.StoredPreferences preferences;
            lock (WatchListDirector.Preferences)
            {
                preferences = WatchListDirector.Preferences.TryGetValue(userId, out preferences) ? preferences : new WatchListDirector.StoredPreferences();
            }
            var mine = preferences.IsWatchingMyContacts
                ? ContactDirector.Contacts.All().Where(c => c.UserFirmScope == UserFirmScopeIndicator.User && c.CreateId == userId).ToList()
                : new List<ContactModel>();
            var watched = new HashSet<DomainId>(mine.Select(c => c.Id).Concat(mine.Where(c => c.ParentId != null).Select(c => c.ParentId)));
            var typeIds = (criteria.ActivityTypeList ?? new List<Transport.Objects.ActivityTypeData>()).Select(t => DomainId.Parse(t.Id)).ToList();
            var range = criteria.ActivityDateRange ?? new SimpleDateRangeData
            {
                FromDate = DateTime.Today.AddDays(-preferences.DaysBack).ToString("s", CultureInfo.InvariantCulture),
                ToDate = DateTime.Today.AddDays(preferences.DaysAhead + 1).ToString("s", CultureInfo.InvariantCulture)
            };
            var found = Activities.All().Where(a => InRange(a.ActivityDateTime, range)
                && (typeIds.Count == 0 || typeIds.Contains(a.ActivityTypeId))
                && ActivityTypeDirector.Table.Find(a.ActivityTypeId)?.IsWatchable == true
                && (preferences.WatchedActivityTypeIds.Count == 0 || preferences.WatchedActivityTypeIds.Contains(a.ActivityTypeId))
                && a.Contacts.Any(c => watched.Contains(c.ContactId)));
            FindActivitiesResult page = Page(found, returnOptions?.IncludeNotes, returnOptions?.IncludeTotalCount, sortContext, pagingOptions);
            var items = page.Activities.Select(a => new WatchedActivityModel
            {
                Activity = a,
                ContactIds = a.Contacts.Select(c => c.ContactId).Where(watched.Contains).ToList()
            }).ToList();
            return new FindWatchedActivitiesResult
            {
                WatchedActivities = items,
                Contacts = items.SelectMany(w => w.ContactIds).Distinct().Select(ContactDirector.Contacts.Get).Where(c => c != null).ToList(),
                TotalCount = page.TotalCount,
                HasAnotherPage = page.HasAnotherPage
            };
        }

        private ActivityModel Get(DomainId activityId)
        {
            ActivityModel activity = Activities.Get(activityId);
            if (activity == null)
            {
                RaiseInvalidIdError(activityId);
            }
            return activity;
        }

        private FindActivitiesResult Page(IEnumerable<ActivityModel> activities, bool? includeNotes, bool? includeTotalCount, SimpleSortModel sortContext, PagingOptionsModel pagingOptions)
        {
            List<ActivityModel> found = Sort(activities, sortContext);
            List<ActivityModel> page = PageItems(m_Request, found, pagingOptions, out bool hasNextPage)
                .Select(a => WithRightsOf(m_Request.Session.UserIDAsDomainId, WithoutNotesUnless(a, includeNotes))).ToList();
            return new FindActivitiesResult
            {
                Activities = page,
                Projects = ProjectsOf(page),
                Originators = OriginatorsOf(page),
                TotalCount = includeTotalCount == true ? found.Count : (int?)null,
                HasAnotherPage = hasNextPage
            };
        }

        // The helpers below are shared with the AppointmentDirector.

        internal static void Stamp(CoreRequest request, ActivityModel model, bool created)
        {
            if (created)
            {
                model.CreateId = request.Session.UserIDAsDomainId;
                model.CreateDateTime = Now();
            }
            model.LastEditId = request.Session.UserIDAsDomainId;
            model.LastEditDateTime = Now();
        }

        internal static string Now()
        {
            return new GlobalDateTime(DateTime.Now).ToString();
        }

        /// <summary>Copies the public members the update sets (not null) onto the stored model.</summary>
        internal static void CopySetFields(object update, object stored)
        {
            foreach (var property in update.GetType().GetProperties().Where(p => p.CanWrite && p.Name != "Id" && !p.Name.StartsWith("Create")))
            {
                object value = property.GetValue(update, null);
                if (value != null)
                {
                    property.SetValue(stored, value, null);
                }
            }
        }

        internal static void CheckContactsExist(IEnumerable<DomainId> contactIds)
        {
            foreach (DomainId contactId in contactIds)
            {
                if (ContactDirector.Contacts.Get(contactId) == null)
                {
                    InputIdNotFoundInDatabaseException.Throw("ContactIds", contactId);
                }
            }
        }

        /// <summary>The criteria activities and appointments share; names match whole or, with StartsWithSearch, by their start.</summary>
        internal static bool Matches(ActivityModel a, ActivityCriteriaModel c, IEnumerable<DomainId> contactIds)
        {
            var regarding = a.Regarding ?? new ActivityRegardingModel();
            return (c.Id == null || a.Id == c.Id)
                && (string.IsNullOrEmpty(c.Summary) || (a.Summary != null && (c.StartsWithSearch == true
                    ? a.Summary.StartsWith(c.Summary, StringComparison.OrdinalIgnoreCase)
                    : a.Summary.Equals(c.Summary, StringComparison.OrdinalIgnoreCase))))
                && (c.ActivityTypeId == null || a.ActivityTypeId == c.ActivityTypeId)
                && (c.ActivityTypeGroupId == null || a.ActivityTypeGroupId == c.ActivityTypeGroupId)
                && (c.OriginatorId == null || a.OriginatorId == c.OriginatorId)
                && (c.IsAvailableToClients == null || a.IsAvailableToClients == c.IsAvailableToClients)
                && (c.ProjectId == null || regarding.ProjectId == c.ProjectId)
                && (c.FolderId == null || regarding.FolderId == c.FolderId)
                && (c.ContactId == null || contactIds.Contains(c.ContactId))
                && IsRegardingSearched(regarding.RegardingType, c.ActivityRegardingSearchType);
        }

        private static bool IsRegardingSearched(ActivityRegardingTypeIndicator? type, ActivityRegardingSearchTypeIndicator? search)
        {
            switch (search)
            {
                case ActivityRegardingSearchTypeIndicator.IncludeGlobal:
                    return type == ActivityRegardingTypeIndicator.Global;
                case ActivityRegardingSearchTypeIndicator.IncludeFolder:
                    return type == ActivityRegardingTypeIndicator.Folder;
                case ActivityRegardingSearchTypeIndicator.IncludeProject:
                    return type == ActivityRegardingTypeIndicator.Project;
                case ActivityRegardingSearchTypeIndicator.IncludeGlobalOrFolder:
                    return type == ActivityRegardingTypeIndicator.Global || type == ActivityRegardingTypeIndicator.Folder;
                default:
                    return true;
            }
        }

        /// <summary>True when the range is not given or the date lies in it (either end may be left open).</summary>
        internal static bool InRange(DateTime? value, SimpleDateRangeData range)
        {
            if (range == null)
            {
                return true;
            }
            DateTime from, to;
            bool hasFrom = DateTime.TryParse(range.FromDate, CultureInfo.InvariantCulture, DateTimeStyles.None, out from);
            bool hasTo = DateTime.TryParse(range.ToDate, CultureInfo.InvariantCulture, DateTimeStyles.None, out to);
            return (!hasFrom && !hasTo) || (value.HasValue && (!hasFrom || value.Value >= from) && (!hasTo || value.Value <= to));
        }

        internal static bool Contains(string value, string text)
        {
            return value != null && value.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>In the order asked for, most recent first within it.</summary>
        private static List<ActivityModel> Sort(IEnumerable<ActivityModel> items, SimpleSortModel sortContext)
        {
            var ordered = items.OrderByDescending(a => a.ActivityDateTime).ThenBy(a => a.Id.SingleId);
            return sortContext != null ? sortContext.Sort(ordered) : ordered.ToList();
        }

        internal static List<T> PageItems<T>(CoreRequest request, List<T> items, PagingOptionsModel pagingOptions, out bool hasNextPage)
        {
            hasNextPage = false;
            if (pagingOptions == null)
            {
                return items;
            }
            pagingOptions.FillInDefaultValues(request);
            return pagingOptions.PageItems(items, out hasNextPage);
        }

        /// <summary>The user may edit and delete an activity open to everyone for editing, or one they originated.</summary>
        private static ActivityModel WithRightsOf(DomainId userId, ActivityModel activity)
        {
            ActivityRestrictEditIndicator restrict = activity.AccessRights?.RestrictEditIndicator ?? ActivityRestrictEditIndicator.Everyone;
            bool may = restrict == ActivityRestrictEditIndicator.Everyone || (restrict == ActivityRestrictEditIndicator.Originator && activity.OriginatorId == userId);
            var rights = activity.AccessRights ?? new ActivityAccessRightsModel();
            activity.AccessRights = new ActivityAccessRightsModel { RestrictEditIndicator = rights.RestrictEditIndicator, Visibility = rights.Visibility, VisibilityGroupId = rights.VisibilityGroupId, CanEdit = may, CanDelete = may };
            return activity;
        }

        /// <summary>A copy without the notes unless they were asked for.</summary>
        internal static T WithoutNotesUnless<T>(T activity, bool? includeNotes) where T : ActivityModel
        {
            T copy = (T)activity.Copy();
            if (includeNotes != true)
            {
                copy.Notes = null;
            }
            return copy;
        }

        internal static List<ProjectModel> ProjectsOf(IEnumerable<ActivityModel> activities)
        {
            return activities.Where(a => a.Regarding?.ProjectId != null).Select(a => a.Regarding.ProjectId).Distinct()
                .Select(ProjectDirector.Projects.Get).Where(p => p != null).ToList();
        }

        internal static List<UserModel> OriginatorsOf(IEnumerable<ActivityModel> activities)
        {
            return UsersOf(activities.Select(a => a.OriginatorId));
        }

        internal static List<UserModel> UsersOf(IEnumerable<DomainId> userIds)
        {
            return userIds.Where(id => id != null).Distinct().Select(id => UserModel.From(CoreDataStore.FindUser(id))).Where(u => u != null).ToList();
        }
    }
}
