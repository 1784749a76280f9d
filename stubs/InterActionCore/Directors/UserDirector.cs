// Stands in for the core's UserDirector: the user accounts of the [Users] section of InterActionCore.data,
// searched, paged and sorted in memory, and who may act for whom; accounts added, their status, firm
// personnel contact, groups and proxies changed in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Data;
using ZalsaRen.InterAction.API.Data.Enumeration;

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
            foreach (UserModel user in page.Where(u => returnOptions != null && returnOptions.IncludeContact))
            {
                user.FirmContact = ContactDirector.Contacts.Get(user.FirmContactId);
            }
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
        /// ProxiesFor (Proxy): the users the given user (default: the signed-in one) may act for; IsAProxyFor
        /// (Other): the users who may act for the given user.
        /// </summary>
        public IList<UserModel> GetProxyUsers(DomainId userId, ProxyUse proxyUse, bool? includeProxiesWithNoFirmContact)
        {
            userId = userId ?? m_Request.Session.UserIDAsDomainId;
            UserAccount user = CoreDataStore.FindUser(userId);
            IEnumerable<UserAccount> accounts = proxyUse == ProxyUse.IsAProxyFor || proxyUse == ProxyUse.Other
                ? CoreDataStore.Users.Values.Where(u => u.ActsForIds.Contains(userId))
                : (user == null ? Enumerable.Empty<UserAccount>() : user.ActsForIds.Select(CoreDataStore.FindUser).Where(u => u != null));
            return accounts.Select(UserModel.From)
                .Where(u => includeProxiesWithNoFirmContact == true || u.HasFirmContact)
                .ToList();
        }

        /// <summary>Adds the account under a new id, which is set on the model.</summary>
        public void AddUser(UserAccountModel user)
        {
            lock (CoreDataStore.Users)
            {
                if (FindByName(user.AccountName) != null)
                {
                    throw new SimpleErrorCodeException(ErrorCode.UserAccountNameMustBeUnique);
                }
                if (user.FirmContactId != null)
                {
                    CheckFirmPersonnelContact(user.FirmContactId, null);
                }
                user.UserId = CoreDataStore.Users.Values.Max(u => u.Id.SingleId) + 1;
                CoreDataStore.Users[user.AccountName.Trim().ToLowerInvariant()] = new UserAccount
                {
                    Id = user.UserId,
                    AccountName = user.AccountName.Trim(),
                    Password = user.Password,
                    FirstName = user.FirstName,
                    LastName = user.LastName,
                    FirmContactId = user.FirmContactId ?? new DomainId(DualId.Zero),
                    ActsForIds = new List<DomainId>(),
                    IsActive = user.IsActiveAccount != false
                };
            }
        }

        public void AssociateUserToFirmPersonnelContact(AssociatedContactForUserModel association)
        {
            lock (CoreDataStore.Users)
            {
                UserAccount user = FindAccount(association.UserId, association.UserAccountName);
                CheckFirmPersonnelContact(association.FirmContactId, user);
                user.FirmContactId = association.FirmContactId;
            }
        }

        public void UpdateUserStatus(UserAccountStatusModel status)
        {
            FindAccount(status.UserId, status.UserAccountName).IsActive = status.StatusIndicator == ActiveIndicator.Active;
        }

        /// <summary>Adds the proxy user to, or removes it from, those who may act for the user.</summary>
        public void UpdateUserProxyAssociation(UserProxyAssociationModel association)
        {
            UserAccount user = FindAccount(association.UserId, association.UserAccountName);
            UserAccount proxy = FindAccount(association.ProxyUserId, association.ProxyUserAccountName);
            lock (proxy.ActsForIds)
            {
                proxy.ActsForIds.Remove(user.Id);
                if (association.AssociationAction == AddRemoveActionIndicator.Add)
                {
                    proxy.ActsForIds.Add(user.Id);
                }
            }
        }

        /// <summary>Adds the user to, or removes it from, the members of a row of the [Groups] section.</summary>
        public void UpdateUserGroupAssociation(UserGroupAssociationModel association)
        {
            UserAccount user = FindAccount(association.UserId, association.UserAccountName);
            Dictionary<string, string> groups = CoreDataStore.GetSection("Groups");
            lock (groups)
            {
                string key = groups.Keys.FirstOrDefault(k => association.GroupId != null
                    ? DomainId.Parse(k) == association.GroupId
                    : string.Equals(groups[k].Split(',')[0].Trim(), association.GroupName, StringComparison.OrdinalIgnoreCase));
                if (key == null)
                {
                    InputIdNotFoundInDatabaseException.Throw(association.GroupId != null ? "UserGroupAssociationData.GroupId" : "UserGroupAssociationData.GroupName",
                        (object)association.GroupId ?? association.GroupName);
                }
                string[] values = groups[key].Split(',').Select(v => v.Trim()).ToArray();
                List<DomainId> members = values[2].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(id => DomainId.Parse(id.Trim())).ToList();
                members.Remove(user.Id);
                if (association.AssociationAction == AddRemoveActionIndicator.Add)
                {
                    members.Add(user.Id);
                }
                groups[key] = values[0] + ", " + values[1] + ", " + string.Join(";", members);
            }
        }

        /// <summary>The account by id, else by name; an unknown one throws.</summary>
        internal static UserAccount FindAccount(DomainId userId, string accountName)
        {
            UserAccount user = userId != null ? CoreDataStore.FindUser(userId) : FindByName(accountName);
            if (user == null)
            {
                throw new SimpleErrorCodeException(userId != null ? ErrorCode.InvalidUserId : ErrorCode.InvalidUserAccountName);
            }
            return user;
        }

        private static UserAccount FindByName(string accountName)
        {
            CoreDataStore.Load();
            UserAccount user;
            return accountName != null && CoreDataStore.Users.TryGetValue(accountName.Trim().ToLowerInvariant(), out user) ? user : null;
        }

        /// <summary>The contact must be a stored firm contact that no other account is linked to.</summary>
        private static void CheckFirmPersonnelContact(DomainId contactId, UserAccount user)
        {
            if (contactId.ClassType != DomainId.DomainIdClassType.FirmContact || ContactDirector.Contacts.Get(contactId) == null)
            {
                throw new SimpleErrorCodeException(ErrorCode.OnlyFirmPersonnelContactsAreAllowedToBeAssociatedWithUserAccount);
            }
            if (CoreDataStore.Users.Values.Any(u => u != user && u.FirmContactId == contactId))
            {
                throw new SimpleErrorCodeException(ErrorCode.FirmPersonnelContactIsAssociatedWithDifferentUserAccount);
            }
        }

        private static bool Matches(string value, string wanted, bool startsWith)
        {
            return string.IsNullOrEmpty(wanted)
                || (startsWith ? value.StartsWith(wanted, StringComparison.OrdinalIgnoreCase) : value.Equals(wanted, StringComparison.OrdinalIgnoreCase));
        }
    }
}
