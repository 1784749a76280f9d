// Stands in for the core's activity type and activity type group models (ZalsaRen.InterAction.API.Core.Models).
using System;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.Core.Models
{
    public class ActivityTypeModel : ModelObject<DomainId>
    {
        public DomainId GroupId { get; set; }
        public string Name { get; set; }
        public bool? IsUserCreatable { get; set; }
        public Data.Enumeration.ActivityTypeUserCreatableIndicator CreateIndicator => IsUserCreatable == true
            ? Data.Enumeration.ActivityTypeUserCreatableIndicator.HasCreateRights : Data.Enumeration.ActivityTypeUserCreatableIndicator.NoCreateRights;
        public bool? IsSearchable { get; set; }
        public bool? IsWatchable { get; set; }
        public int? DefaultExpirationDays { get; set; }
        public string DefaultMessageText { get; set; }
        public Common.Enumeration.Data.ActivityTypeLinkIndicator? LinkIndicator { get; set; }
        public DomainId CreateId { get; set; }
        public DateTime? CreateDateTime { get; set; }
        public DomainId LastEditId { get; set; }
        public DateTime? LastEditDateTime { get; set; }
    }

    public class ActivityTypeSearchCriteriaModel
    {
        public ActivityTypeSearchCriteriaModel()
        {
        }

        public ActivityTypeSearchCriteriaModel(ActivityTypeSearchCriteriaData data)
        {
            Id = string.IsNullOrEmpty(data.Id) ? null : DomainId.Parse(data.Id);
            GroupId = string.IsNullOrEmpty(data.GroupId) ? null : DomainId.Parse(data.GroupId);
            IsSearchable = data.IsSearchable;
            IsUserCreatable = data.IsUserCreatable;
            IsWatchable = data.IsWatchable;
            Name = data.Name;
            StartsWithSearch = data.StartsWithSearch ?? false;
        }

        public DomainId Id { get; set; }
        public DomainId GroupId { get; set; }
        public bool? IsSearchable { get; set; }
        public bool? IsUserCreatable { get; set; }
        public bool? IsWatchable { get; set; }
        public string Name { get; set; }
        public bool StartsWithSearch { get; set; }
    }

    public class ActivityTypeGroupModel : ModelObject<DomainId>
    {
        public string Name { get; set; }
        public DomainId CreateId { get; set; }
        public DateTime? CreateDateTime { get; set; }
        public DomainId LastEditId { get; set; }
        public DateTime? LastEditDateTime { get; set; }
    }

    public class ActivityTypeGroupSearchCriteriaModel
    {
        public ActivityTypeGroupSearchCriteriaModel(ActivityTypeGroupSearchCriteriaData data)
        {
            Id = string.IsNullOrEmpty(data.Id) ? null : DomainId.Parse(data.Id);
            Name = data.Name;
            StartsWithSearch = data.StartsWithSearch ?? false;
        }

        public DomainId Id { get; }
        public string Name { get; }
        public bool StartsWithSearch { get; }
    }
}
