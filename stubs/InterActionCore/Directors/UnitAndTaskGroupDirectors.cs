// Stands in for the core's UnitOfMeasureDirector and TaskGroupDirector: units of measure (currencies and
// the like) and task groups from the [UnitsOfMeasure] and [TaskGroups] sections of InterActionCore.data.
using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Data;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class CoreDirectors
    {
        public UnitOfMeasureDirector UnitOfMeasureDirector => new UnitOfMeasureDirector(m_Request);

        public TaskGroupDirector TaskGroupDirector => new TaskGroupDirector(m_Request);
    }

    public class UnitOfMeasureDirector
    {
        private readonly CoreRequest m_Request;

        public UnitOfMeasureDirector(CoreRequest request)
        {
            m_Request = request;
        }

        public List<UnitOfMeasureModel> FindUnitsOfMeasure(UnitOfMeasureSearchCriteriaModel criteria)
        {
            return CoreDataStore.GetSection("UnitsOfMeasure").Select(pair =>
            {
                string[] values = pair.Value.Split(',').Select(v => v.Trim()).ToArray();
                return new UnitOfMeasureModel { Id = DomainId.Parse(pair.Key), Name = values[0], ISOCode = values[1], DisplayMask = values[2], IsActive = bool.Parse(values[3]), IsSearchable = bool.Parse(values[4]) };
            })
            .Where(u => criteria == null || ((criteria.Id == null || u.Id == criteria.Id)
                && (string.IsNullOrEmpty(criteria.ISOCode) || string.Equals(u.ISOCode, criteria.ISOCode, StringComparison.OrdinalIgnoreCase))
                && (criteria.IncludeInactive || u.IsActive)
                && (criteria.IsSearchable == null || u.IsSearchable == criteria.IsSearchable)))
            .ToList();
        }
    }

    public class TaskGroupDirector
    {
        private readonly CoreRequest m_Request;

        public TaskGroupDirector(CoreRequest request)
        {
            m_Request = request;
        }

        public IList<TaskGroupModel> FindAllTaskGroups()
        {
            return CoreDataStore.GetSection("TaskGroups").Select(pair => new TaskGroupModel { Id = DomainId.Parse(pair.Key), Name = pair.Value }).OrderBy(g => g.Name).ToList();
        }
    }
}
