// Stands in for the core's ActivityTypeGroupDirector: activity type groups kept in memory (first filled
// from the [ActivityTypeGroups] section of InterActionCore.data), added, found, updated and deleted; a
// group that activity types still use is not deleted.
using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Data;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class CoreDirectors
    {
        public ActivityTypeGroupDirector ActivityTypeGroupDirector => new ActivityTypeGroupDirector(m_Request);
    }

    public class ActivityTypeGroupDirector
    {
        /// <summary>Rows "id = name".</summary>
        private static readonly MemoryTable<ActivityTypeGroupModel> Table = new MemoryTable<ActivityTypeGroupModel>("ActivityTypeGroups", (id, v) => new ActivityTypeGroupModel { Id = id, Name = v[0] });

        private readonly CoreRequest m_Request;

        public ActivityTypeGroupDirector(CoreRequest request)
        {
            m_Request = request;
        }

        public DomainId AddActivityTypeGroup(ActivityTypeGroupModel model)
        {
            model.CreateId = model.LastEditId = m_Request.Session.UserIDAsDomainId;
            model.CreateDateTime = model.LastEditDateTime = DateTime.Now;
            return Table.Add(model);
        }

        public List<ActivityTypeGroupModel> FindActivityTypeGroups(ActivityTypeGroupSearchCriteriaModel criteria)
        {
            return Table.All().Where(g => criteria == null
                || ((criteria.Id == null || g.Id == criteria.Id)
                    && (string.IsNullOrEmpty(criteria.Name) || (criteria.StartsWithSearch ? g.Name.StartsWith(criteria.Name, StringComparison.OrdinalIgnoreCase) : g.Name.Equals(criteria.Name, StringComparison.OrdinalIgnoreCase)))))
                .OrderBy(g => g.Name).ToList();
        }

        public void UpdateActivityTypeGroup(ActivityTypeGroupModel model)
        {
            ActivityTypeGroupModel stored = Table.Find(model.Id);
            if (stored == null)
            {
                InputIdNotFoundInDatabaseException.Throw("ActivityTypeGroup.Id", model.Id);
            }
            stored.Name = model.Name ?? stored.Name;
            stored.LastEditId = m_Request.Session.UserIDAsDomainId;
            stored.LastEditDateTime = DateTime.Now;
        }

        public void DeleteActivityTypeGroup(DomainId id)
        {
            if (ActivityTypeDirector.Table.All().Any(t => t.GroupId == id))
            {
                InconsistentInputException.Throw("ActivityTypeGroupId", "ActivityType.GroupId");
            }
            if (!Table.Remove(id))
            {
                InputIdNotFoundInDatabaseException.Throw("ActivityTypeGroupId", id);
            }
        }
    }
}
