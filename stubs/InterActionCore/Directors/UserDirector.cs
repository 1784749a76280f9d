// Stands in for the core's UserDirector: the user accounts of the [Users] section of InterActionCore.data,
// searched, paged and sorted in memory, and who may act for whom.
using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Data;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class CoreDirectors
    {
        public UserDirector UserDirector => new UserDirector(m_Request);
    }

    public class UserDirector
    {
        private readonly CoreRequest m_Request;

        public UserDirector(CoreRequest request)
        {
            m_Request = request;
            CoreDataStore.Load();
        }

        public class FindResult
        {
            public List<UserModel> Users { get; set; }
            public int? TotalCount { get; set; }
            public bool HasAnotherPage { get; set; }
        }

        public UserModel FindUserById(DomainId id)
        {
            return UserModel.From(CoreDataStore.FindUser(id));
        }

        public FindResult FindUsers(UserSearchCriteriaModel criteria, UserReturnOptionsModel returnOptions, PagingOptionsModel paging, SimpleSortModel sort)
        {
            IEnumerable<UserModel> users = CoreDataStore.Users.Values.Select(UserModel.From);
            if (criteria != null)
            {
                users = users.Where(u => (criteria.Id == null || u.Id == criteria.Id)
                    && (criteria.ContactId == null || u.FirmContactId == criteria.ContactId)
                    && Matches(u.AccountName, criteria.AccountName, criteria.StartsWithSearch)
                    && Matches(u.FirstName, criteria.FirstName, criteria.StartsWithSearch)
                    && Matches(u.LastName, criteria.LastName, criteria.StartsWithSearch));
            }
            List<UserModel> found = sort != null ? sort.Sort(users) : users.OrderBy(u => u.AccountName).ToList();
            bool hasAnotherPage = false;
            if (paging != null)
            {
                paging.FillInDefaultValues(m_Request);
            }
            List<UserModel> page = paging != null ? paging.PageItems(found, out hasAnotherPage) : found;
            return new FindResult { Users = page, TotalCount = found.Count, HasAnotherPage = hasAnotherPage };
        }

        /// <summary>Users whose account, first or last name contains the advanced search text.</summary>
        public FindResult FindUsersAdvanced(UserAdvancedSearchModel search, UserAdvancedSearchOptionsModel options, UserReturnOptionsModel returnOptions, PagingOptionsModel paging, SimpleSortModel sort)
        {
            string text = search.Expression ?? string.Empty;
            var criteria = new UserSearchCriteriaModel();
            FindResult all = FindUsers(criteria, returnOptions, paging == null ? null : new PagingOptionsModel { All = true }, sort);
            List<UserModel> found = all.Users.Where(u => new[] { u.AccountName, u.FirstName, u.LastName }
                .Any(v => (v ?? string.Empty).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)).ToList();
            bool hasAnotherPage = false;
            if (paging != null)
            {
                paging.FillInDefaultValues(m_Request);
            }
            List<UserModel> page = paging != null ? paging.PageItems(found, out hasAnotherPage) : found;
            return new FindResult { Users = page, TotalCount = found.Count, HasAnotherPage = hasAnotherPage };
        }

        /// <summary>
        /// ProxiesFor: the users the given user (default: the signed-in one) may act for; IsAProxyFor: the users
        /// who may act for the given user.
        /// </summary>
        public IList<UserModel> GetProxyUsers(DomainId userId, ProxyUse proxyUse, bool? includeProxiesWithNoFirmContact)
        {
            userId = userId ?? m_Request.Session.UserIDAsDomainId;
            UserAccount user = CoreDataStore.FindUser(userId);
            IEnumerable<UserAccount> accounts = proxyUse == ProxyUse.IsAProxyFor
                ? CoreDataStore.Users.Values.Where(u => u.ActsForIds.Contains(userId))
                : (user == null ? Enumerable.Empty<UserAccount>() : user.ActsForIds.Select(CoreDataStore.FindUser).Where(u => u != null));
            return accounts.Select(UserModel.From)
                .Where(u => includeProxiesWithNoFirmContact == true || !u.FirmContactId.DualId.IsEmpty())
                .ToList();
        }

        private static bool Matches(string value, string wanted, bool startsWith)
        {
            return string.IsNullOrEmpty(wanted)
                || (startsWith ? value.StartsWith(wanted, StringComparison.OrdinalIgnoreCase) : value.Equals(wanted, StringComparison.OrdinalIgnoreCase));
        }
    }
}
