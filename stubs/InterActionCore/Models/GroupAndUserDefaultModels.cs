// Stands in for the core's group and user-default models (ZalsaRen.InterAction.API.Core.Models).
using System.Collections.Generic;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.Core.Models
{
    public class GroupModel
    {
        public DomainId Id { get; set; }
        public string Name { get; set; }
        public string EmailAddress { get; set; }
        public List<DomainId> UserIds { get; set; }
    }

    public class GroupSearchCriteriaModel
    {
        public GroupSearchCriteriaModel(GroupSearchCriteriaData data)
        {
            Id = string.IsNullOrEmpty(data.Id) ? null : DomainId.Parse(data.Id);
            UserId = string.IsNullOrEmpty(data.UserId) ? null : DomainId.Parse(data.UserId);
            Name = data.Name;
            StartsWithSearch = data.StartsWithSearch ?? false;
        }

        public DomainId Id { get; }
        public DomainId UserId { get; }
        public string Name { get; }
        public bool StartsWithSearch { get; }
    }

    public class UserDefaultModel
    {
        public DomainId UserId { get; set; }
        public DomainId UserDefaultId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class UserDefaultSearchCriteriaModel
    {
        public UserDefaultSearchCriteriaModel(UserDefaultSearchCriteriaData data)
        {
            UserId = string.IsNullOrEmpty(data.UserId) ? null : DomainId.Parse(data.UserId);
            UserDefaultId = string.IsNullOrEmpty(data.UserDefaultId) ? null : DomainId.Parse(data.UserDefaultId);
            Name = data.Name;
            StartsWithSearch = data.StartsWithSearch ?? false;
        }

        public DomainId UserId { get; }
        public DomainId UserDefaultId { get; }
        public string Name { get; }
        public bool StartsWithSearch { get; }
    }

    public class UserLocaleModel
    {
        public string Locale { get; set; }
        public bool IsSetForUser { get; set; }
    }
}
