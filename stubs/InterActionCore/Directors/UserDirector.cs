// Stands in for the core's UserDirector and GroupDirector (ZalsaRen.InterAction.API.Core.Directors):
// user accounts come from the core data store and are then held in memory with their names, firm
// contacts, groups and proxies, so that what one call changes the next one finds.
using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Data;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public class UserDirector
    {
        internal static readonly ModelStore<UserModel> Users = new ModelStore<UserModel>(5000);
        internal static readonly List<Tuple<DomainId, DomainId>> Proxies = new List<Tuple<DomainId, DomainId>>();
        private static bool m_Loaded;

        private readonly CoreRequest m_Request;

        public UserDirector(CoreRequest request)
        {
            m_Request = request;
            Load();
        }

        /// <summary>Accounts of the data file, with "first, last" names from its [UserNames] section.</summary>
        internal static void Load()
        {
            lock (Users)
            {
                if (m_Loaded)
                {
                    return;
                }
                CoreDataStore.Load();
                foreach (var account in CoreDataStore.Users)
                {
                    string[] names = (CoreDataStore.GetSetting("UserNames", account.Key) ?? string.Empty).Split(',');
                    Users.Put(account.Value.Item1, new UserModel
                    {
                        Id = account.Value.Item1,
                        AccountName = account.Key,
                        FirstName = names[0].Trim(),
                        LastName = names.Length > 1 ? names[1].Trim() : string.Empty,
                        IsActive = true
                    });
                }
                m_Loaded = true;
            }
        }

        public class FindResult
        {
            public List<UserModel> Users { get; set; }
            public int? TotalCount { get; set; }
            public bool HasAnotherPage { get; set; }
        }

        public UserModel FindUserById(DomainId userId)
        {
            return Users.Get(userId);
        }

        public FindResult FindUsers(UserSearchCriteriaModel searchCriteria, UserReturnOptionsModel returnOptions, PagingOptionsModel paging, SortModel<UserSortFields> sort)
        {
            IEnumerable<UserModel> users = Users.All();
            if (searchCriteria != null)
            {
                bool startsWith = searchCriteria.StartsWithSearch == true;
                users = users.Where(u => (searchCriteria.Id == null || u.Id == searchCriteria.Id)
                    && Matches(u.AccountName, searchCriteria.AccountName, startsWith)
                    && Matches(u.FirstName, searchCriteria.FirstName, startsWith)
                    && Matches(u.LastName, searchCriteria.LastName, startsWith)
                    && (searchCriteria.IncludeInactive == true || u.IsActive != false)
                    && (searchCriteria.GroupId == null || GroupDirector.Groups.Get(searchCriteria.GroupId)?.UserIds.Contains(u.Id) == true));
            }
            return Page(users.OrderBy(u => u.LastName).ThenBy(u => u.FirstName).ThenBy(u => u.AccountName), paging);
        }

        public FindResult FindUsersAdvanced(UserAdvancedSearchModel search, UserAdvancedSearchOptionsModel options, UserReturnOptionsModel returnOptions, PagingOptionsModel paging, SortModel<UserSortFields> sort)
        {
            string text = search.Expression ?? string.Empty;
            return Page(Users.All().Where(u => text.Length == 0
                || Matches(u.AccountName, text, false) || Matches(u.FirstName, text, false) || Matches(u.LastName, text, false)), paging);
        }

        /// <summary>ProxiesFor: the users who may act for userId; IsAProxyFor: the users userId may act for.</summary>
        public IList<UserModel> GetProxyUsers(DomainId userId, ProxyUse proxyUse, bool includeProxiesWithNoFirmContact)
        {
            DomainId user = userId ?? m_Request.Session.UserIDAsDomainId;
            List<DomainId> ids;
            lock (Proxies)
            {
                ids = proxyUse == ProxyUse.ProxiesFor
                    ? Proxies.Where(p => p.Item1 == user).Select(p => p.Item2).ToList()
                    : Proxies.Where(p => p.Item2 == user).Select(p => p.Item1).ToList();
            }
            return ids.Select(Users.Get).Where(u => u != null && (includeProxiesWithNoFirmContact || u.FirmContactId != null)).ToList();
        }

        internal static bool Matches(string value, string wanted, bool startsWith)
        {
            if (string.IsNullOrEmpty(wanted))
            {
                return true;
            }
            value = value ?? string.Empty;
            return startsWith ? value.StartsWith(wanted, StringComparison.OrdinalIgnoreCase) : value.IndexOf(wanted, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private static FindResult Page(IEnumerable<UserModel> users, PagingOptionsModel paging)
        {
            bool hasAnotherPage;
            List<UserModel> all = users.ToList();
            return new FindResult { Users = Paging.Page(all, paging, out hasAnotherPage), TotalCount = all.Count, HasAnotherPage = hasAnotherPage };
        }
    }

    public class GroupDirector
    {
        internal static readonly ModelStore<GroupModel> Groups = new ModelStore<GroupModel>(7000);

        public GroupDirector(CoreRequest request)
        {
            UserDirector.Load();
        }

        public class FindResult
        {
            public List<GroupModel> Groups { get; set; }
            public int? TotalCount { get; set; }
            public List<UserModel> Users { get; set; }
        }

        public FindResult FindGroup(GroupSearchCriteriaModel searchCriteria, PagingOptionsModel paging, object sort)
        {
            IEnumerable<GroupModel> groups = Groups.All();
            if (searchCriteria != null)
            {
                groups = groups.Where(g => (searchCriteria.Id == null || g.Id == searchCriteria.Id)
                    && UserDirector.Matches(g.Name, searchCriteria.Name, searchCriteria.StartsWithSearch == true)
                    && (searchCriteria.UserId == null || g.UserIds.Contains(searchCriteria.UserId))
                    && (searchCriteria.IncludeInactive == true || g.IsActive != false));
            }
            bool hasAnotherPage;
            List<GroupModel> found = Paging.Page(groups.ToList(), paging, out hasAnotherPage);
            return new FindResult
            {
                Groups = found,
                TotalCount = found.Count,
                Users = found.SelectMany(g => g.UserIds).Distinct().Select(UserDirector.Users.Get).Where(u => u != null).ToList()
            };
        }
    }

    /// <summary>Cuts one page out of a result list (page numbers start at 1; no paging options: all).</summary>
    public static class Paging
    {
        public static List<T> Page<T>(List<T> items, PagingOptionsModel paging, out bool hasAnotherPage)
        {
            hasAnotherPage = false;
            if (paging == null || paging.PageSize <= 0)
            {
                return items;
            }
            int skip = Math.Max(paging.PageNumber - 1, 0) * paging.PageSize;
            hasAnotherPage = items.Count > skip + paging.PageSize;
            return items.Skip(skip).Take(paging.PageSize).ToList();
        }
    }
}
