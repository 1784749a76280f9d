// Stands in for the core's TaskDirector, task look-ups: priorities, statuses and types from the
// [TaskPriorities], [TaskStatuses] and [TaskTypes] sections of InterActionCore.data (the tasks themselves
// are in TaskDirector.cs).
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Data;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class CoreDirectors
    {
        public TaskDirector TaskDirector => new TaskDirector(m_Request);
    }

    public partial class TaskDirector
    {
        private readonly CoreRequest m_Request;

        public TaskDirector(CoreRequest request)
        {
            m_Request = request;
        }

        public class FindTaskPriorityResult
        {
            public List<TaskPriorityModel> TaskPriorities { get; set; }
            public int? TotalCount { get; set; }
        }

        public class FindTaskStatusResult
        {
            public List<TaskStatusModel> TaskStatuses { get; set; }
            public int? TotalCount { get; set; }
        }

        public class FindTaskTypeResult
        {
            public List<TaskTypeModel> TaskTypes { get; set; }
            public int? TotalCount { get; set; }
        }

        /// <summary>Rows "id = name, description, out of box".</summary>
        public FindTaskPriorityResult FindTaskPriorities(TaskPrioritySearchCriteriaModel criteria)
        {
            var priorities = Rows("TaskPriorities").Where(r => Wanted(r, criteria?.Id)).Select(r => new TaskPriorityModel { Id = DomainId.Parse(r[0]), Name = r[1], Description = r[2], IsOutOfBox = bool.Parse(r[3]) }).ToList();
            return new FindTaskPriorityResult { TaskPriorities = priorities, TotalCount = priorities.Count };
        }

        /// <summary>Rows "id = name, description, out of box".</summary>
        public FindTaskStatusResult FindTaskStatuses(TaskStatusSearchCriteriaModel criteria)
        {
            var statuses = Rows("TaskStatuses").Where(r => Wanted(r, criteria?.Id)).Select(r => new TaskStatusModel { Id = DomainId.Parse(r[0]), Name = r[1], Description = r[2], IsOutOfBox = bool.Parse(r[3]) }).ToList();
            return new FindTaskStatusResult { TaskStatuses = statuses, TotalCount = statuses.Count };
        }

        /// <summary>Rows "id = name, description, out of box, expiration days, expiration overridable, active, task group id".</summary>
        public FindTaskTypeResult FindTaskTypes(TaskTypeSearchCriteriaModel criteria)
        {
            var types = Rows("TaskTypes").Where(r => Wanted(r, criteria?.Id)).Select(r => new TaskTypeModel
            {
                Id = DomainId.Parse(r[0]),
                Name = r[1],
                Description = r[2],
                IsOutOfBox = bool.Parse(r[3]),
                ExpirationDays = int.Parse(r[4]),
                IsExpirationOverridable = bool.Parse(r[5]),
                IsActive = bool.Parse(r[6]),
                TaskGroupId = DomainId.Parse(r[7])
            }).ToList();
            return new FindTaskTypeResult { TaskTypes = types, TotalCount = types.Count };
        }

        private static bool Wanted(string[] row, string id)
        {
            return string.IsNullOrEmpty(id) || row[0] == id;
        }

        private static IEnumerable<string[]> Rows(string section)
        {
            return CoreDataStore.GetSection(section).Select(pair => new[] { pair.Key }.Concat(pair.Value.Split(',').Select(v => v.Trim())).ToArray());
        }
    }
}
