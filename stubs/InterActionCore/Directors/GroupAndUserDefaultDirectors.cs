// Stands in for the core's GroupDirector and UserDefaultDirector: user groups and per-user defaults from the
// [Groups] and [UserDefaults] sections of InterActionCore.data, searched in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Data;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class CoreDirectors
    {
        public GroupDirector GroupDirector => new GroupDirector(m_Request);

        public UserDefaultDirector UserDefaultDirector => new UserDefaultDirector(m_Request);
    }

    public class GroupDirector
    {
        private readonly CoreRequest m_Request;

        public GroupDirector(CoreRequest request)
        {
            m_Request = request;
        }

        public class FindResult
        {
            public List<GroupModel> Groups { get; set; }
            public int? TotalCount { get; set; }
            /// <summary>The members of the groups found.</summary>
            public List<UserModel> Users { get; set; }
        }

        public FindResult FindGroup(GroupSearchCriteriaModel criteria, PagingOptionsModel paging, SimpleSortModel sort)
        {
            IEnumerable<GroupModel> groups = CoreDataStore.GetSection("Groups").Select(pair =>
            {
                string[] values = pair.Value.Split(',').Select(v => v.Trim()).ToArray();
                return new GroupModel
                {
                    Id = DomainId.Parse(pair.Key),
                    Name = values[0],
                    EmailAddress = values[1],
                    UserIds = values[2].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(id => DomainId.Parse(id.Trim())).ToList()
                };
            });
            if (criteria != null)
            {
                groups = groups.Where(g => (criteria.Id == null || g.Id == criteria.Id)
                    && (criteria.UserId == null || g.UserIds.Contains(criteria.UserId))
                    && (string.IsNullOrEmpty(criteria.Name) || (criteria.StartsWithSearch ? g.Name.StartsWith(criteria.Name, StringComparison.OrdinalIgnoreCase) : g.Name.Equals(criteria.Name, StringComparison.OrdinalIgnoreCase))));
            }
            List<GroupModel> found = sort != null ? sort.Sort(groups) : groups.OrderBy(g => g.Name).ToList();
            bool hasNextPage;
            List<GroupModel> page = paging != null ? paging.PageItems(found, out hasNextPage) : found;
            return new FindResult
            {
                Groups = page,
                TotalCount = found.Count,
                Users = page.SelectMany(g => g.UserIds).Distinct().Select(id => UserModel.From(CoreDataStore.FindUser(id))).Where(u => u != null).ToList()
            };
        }
    }

    public class UserDefaultDirector
    {
        private readonly CoreRequest m_Request;

        public UserDefaultDirector(CoreRequest request)
        {
            m_Request = request;
        }

        /// <summary>Defaults of the given user (default: the signed-in one), by id or name.</summary>
        public IList<UserDefaultModel> FindUserDefaults(UserDefaultSearchCriteriaModel criteria)
        {
            DomainId userId = criteria?.UserId ?? m_Request.Session.UserIDAsDomainId;
            return CoreDataStore.GetSection("UserDefaults").Select(pair =>
            {
                string[] key = pair.Key.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                return new UserDefaultModel { UserId = DomainId.Parse(key[0]), UserDefaultId = DomainId.Parse(key[1]), Name = key[2], Value = pair.Value };
            }).Where(d => d.UserId == userId
                && (criteria?.UserDefaultId == null || d.UserDefaultId == criteria.UserDefaultId)
                && (string.IsNullOrEmpty(criteria?.Name) || (criteria.StartsWithSearch ? d.Name.StartsWith(criteria.Name, StringComparison.OrdinalIgnoreCase) : d.Name.Equals(criteria.Name, StringComparison.OrdinalIgnoreCase))))
            .ToList();
        }

        /// <summary>The user's own locale, else the site locale.</summary>
        public UserLocaleModel GetUserLocale(DomainId userId)
        {
            UserAccount user = CoreDataStore.FindUser(userId);
            if (user != null && !string.IsNullOrEmpty(user.Locale))
            {
                return new UserLocaleModel { Locale = user.Locale, IsSetForUser = true };
            }
            return new UserLocaleModel
            {
                Locale = m_Request.Directors.ApplicationDefaultDirector.GetHiddenAppDefaultValue(InterActionConstants.ApplicationDefaultId.DefaultSiteLocale),
                IsSetForUser = false
            };
        }
    }
}
