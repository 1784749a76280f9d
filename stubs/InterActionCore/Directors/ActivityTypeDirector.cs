// Stands in for the core's ActivityTypeDirector: activity types kept in memory (first filled from the
// [ActivityTypes] section of InterActionCore.data), added, found, updated and deleted.
using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Data;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class CoreDirectors
    {
        public ActivityTypeDirector ActivityTypeDirector => new ActivityTypeDirector(m_Request);
    }

    public class ActivityTypeDirector
    {
        /// <summary>Rows "id = group id, name, user creatable, searchable, watchable, default expiration days, linkable to an appointment".</summary>
        internal static readonly MemoryTable<ActivityTypeModel> Table = new MemoryTable<ActivityTypeModel>("ActivityTypes", (id, v) => new ActivityTypeModel
        {
            Id = id,
            GroupId = DomainId.Parse(v[0]),
            Name = v[1],
            IsUserCreatable = bool.Parse(v[2]),
            IsSearchable = bool.Parse(v[3]),
            IsWatchable = bool.Parse(v[4]),
            DefaultExpirationDays = int.Parse(v[5]),
            LinkIndicator = v.Length > 6 && bool.Parse(v[6]) ? Common.Enumeration.Data.ActivityTypeLinkIndicator.IsLinkableToAnAppointment : Common.Enumeration.Data.ActivityTypeLinkIndicator.CannotBeLinkedToAnAppointment
        });

        private readonly CoreRequest m_Request;

        public ActivityTypeDirector(CoreRequest request)
        {
            m_Request = request;
        }

        public DomainId AddActivityType(ActivityTypeModel model)
        {
            model.CreateId = model.LastEditId = m_Request.Session.UserIDAsDomainId;
            model.CreateDateTime = model.LastEditDateTime = DateTime.Now;
            return Table.Add(model);
        }

        public List<ActivityTypeModel> FindActivityTypes(ActivityTypeSearchCriteriaModel criteria)
        {
            return Table.All().Where(t => criteria == null
                || ((criteria.Id == null || t.Id == criteria.Id)
                    && (criteria.GroupId == null || t.GroupId == criteria.GroupId)
                    && (criteria.IsSearchable == null || t.IsSearchable == criteria.IsSearchable)
                    && (criteria.IsUserCreatable == null || t.IsUserCreatable == criteria.IsUserCreatable)
                    && (criteria.IsWatchable == null || t.IsWatchable == criteria.IsWatchable)
                    && (string.IsNullOrEmpty(criteria.Name) || (criteria.StartsWithSearch ? t.Name.StartsWith(criteria.Name, StringComparison.OrdinalIgnoreCase) : t.Name.Equals(criteria.Name, StringComparison.OrdinalIgnoreCase)))))
                .OrderBy(t => t.Name).ToList();
        }

        /// <summary>Fields the update leaves unset keep their stored values.</summary>
        public void UpdateActivityType(ActivityTypeModel model)
        {
            ActivityTypeModel stored = Table.Find(model.Id);
            if (stored == null)
            {
                InputIdNotFoundInDatabaseException.Throw("ActivityType.Id", model.Id);
            }
            stored.GroupId = model.GroupId ?? stored.GroupId;
            stored.Name = model.Name ?? stored.Name;
            stored.IsUserCreatable = model.IsUserCreatable ?? stored.IsUserCreatable;
            stored.IsSearchable = model.IsSearchable ?? stored.IsSearchable;
            stored.IsWatchable = model.IsWatchable ?? stored.IsWatchable;
            stored.DefaultExpirationDays = model.DefaultExpirationDays ?? stored.DefaultExpirationDays;
            stored.DefaultMessageText = model.DefaultMessageText ?? stored.DefaultMessageText;
            stored.LinkIndicator = model.LinkIndicator ?? stored.LinkIndicator;
            stored.LastEditId = m_Request.Session.UserIDAsDomainId;
            stored.LastEditDateTime = DateTime.Now;
        }

        public void DeleteActivityType(DomainId id)
        {
            if (!Table.Remove(id))
            {
                InputIdNotFoundInDatabaseException.Throw("ActivityTypeId", id);
            }
        }
    }
}
