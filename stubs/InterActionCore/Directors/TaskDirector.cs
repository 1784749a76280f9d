// Stands in for the core's TaskDirector, the tasks themselves: tasks held in memory by id, so that what one
// call adds, updates or deletes the next one finds, searched by id, milestone, project or text, with the
// users, projects, milestones, contacts and look-ups they name.
using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Models.Milestones;
using ZalsaRen.InterAction.API.Data;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class TaskDirector
    {
        internal static readonly ModelStore<TaskModel> Tasks = new ModelStore<TaskModel>(70000);

        public class FindTasksResult
        {
            public List<TaskModel> Tasks { get; set; }
            public List<UserModel> TaskUsers { get; set; }
            public List<ProjectModel> TaskProjects { get; set; }
            public List<MilestoneModel> TaskMilestones { get; set; }
            public List<ContactModel> TaskContacts { get; set; }
            public List<TaskTypeModel> TaskTypes { get; set; }
            public List<TaskStatusModel> TaskStatuses { get; set; }
            public List<TaskPriorityModel> TaskPriorities { get; set; }
            public int? TotalCount { get; set; }
            public bool HasNextPage { get; set; }
        }

        /// <summary>Stores the task and sets its new id on the model; its type, status and priority must exist.</summary>
        public void AddTask(TaskModel task)
        {
            CheckLookups(task);
            task.CreateId = task.LastEditId = m_Request.Session.UserIDAsDomainId.ToString();
            task.CreateDateTime = task.LastEditDateTime = DateTime.Now.ToString("s");
            task.Id = Tasks.Add(task);
        }

        /// <summary>Replaces the stored task of the same id, keeping who created it and when.</summary>
        public void UpdateTask(TaskModel task)
        {
            TaskModel stored = Tasks.Get(task.Id);
            if (stored == null)
            {
                InputIdNotFoundInDatabaseException.Throw("Task.Id", task.Id);
            }
            CheckLookups(task);
            task.CreateId = stored.CreateId;
            task.CreateDateTime = stored.CreateDateTime;
            task.LastEditId = m_Request.Session.UserIDAsDomainId.ToString();
            task.LastEditDateTime = DateTime.Now.ToString("s");
            Tasks.Put(task.Id, task);
        }

        public void DeleteTask(DomainId taskId)
        {
            if (!Tasks.Remove(taskId))
            {
                InputIdNotFoundInDatabaseException.Throw("TaskId", taskId);
            }
        }

        public FindTasksResult FindTasks(TaskSearchCriteriaModel criteria, TaskReturnOptionsModel returnOptions, PagingOptionsModel pagingOptions, SortModel<TaskSortFields> sortContext)
        {
            IEnumerable<TaskModel> found = Tasks.All();
            if (criteria != null)
            {
                found = found.Where(t => (criteria.Id == null || criteria.Id.Equals(t.Id))
                    && (criteria.MilestoneId == null || (t.RegardedMilestoneIds ?? new List<DomainId>()).Contains(criteria.MilestoneId))
                    && (criteria.ProjectId == null || (t.RegardedProjectIds ?? new List<DomainId>()).Contains(criteria.ProjectId)));
            }
            return Result(found, pagingOptions, sortContext);
        }

        /// <summary>Tasks whose name or notes hold the expression's text.</summary>
        public FindTasksResult FindAdvancedTasks(TaskAdvancedSearchModel search, TaskAdvancedSearchOptionsModel options, TaskReturnOptionsModel returnOptions, PagingOptionsModel pagingOptions, SortModel<TaskSortFields> sortContext)
        {
            var found = Tasks.All().Where(t => new[] { t.Name, t.Notes }
                .Any(text => (text ?? string.Empty).IndexOf(search.Expression, StringComparison.OrdinalIgnoreCase) >= 0));
            return Result(found, pagingOptions, sortContext);
        }

        private FindTasksResult Result(IEnumerable<TaskModel> tasks, PagingOptionsModel pagingOptions, SimpleSortModel sortContext)
        {
            List<TaskModel> found = sortContext != null ? sortContext.Sort(tasks) : tasks.OrderBy(t => t.DueDate).ThenBy(t => t.Name).ToList();
            bool hasNextPage = false;
            if (pagingOptions != null)
            {
                pagingOptions.FillInDefaultValues(m_Request);
            }
            List<TaskModel> page = pagingOptions != null ? pagingOptions.PageItems(found, out hasNextPage) : found;

            Func<Func<TaskModel, IEnumerable<DomainId>>, List<DomainId>> ids = select => page.SelectMany(t => select(t) ?? new List<DomainId>()).Where(id => id != null).Distinct().ToList();
            var users = m_Request.Directors.UserDirector;
            return new FindTasksResult
            {
                Tasks = page,
                TaskUsers = ids(t => (t.AssignedToIds ?? new List<DomainId>()).Concat(t.ManagedByIds ?? new List<DomainId>())).Select(users.FindUserById).Where(u => u != null).ToList(),
                TaskProjects = ids(t => t.RegardedProjectIds).Select(ProjectDirector.Projects.Get).Where(p => p != null).ToList(),
                TaskMilestones = ids(t => t.RegardedMilestoneIds).Select(MilestoneDirector.Milestones.Get).Where(m => m != null).ToList(),
                TaskContacts = ids(t => t.AssociatedContactIds).Select(ContactDirector.Contacts.Get).Where(c => c != null).ToList(),
                TaskTypes = FindTaskTypes(null).TaskTypes.Where(x => page.Any(t => x.Id.Equals(t.TypeId))).ToList(),
                TaskStatuses = FindTaskStatuses(null).TaskStatuses.Where(x => page.Any(t => x.Id.Equals(t.StatusId))).ToList(),
                TaskPriorities = FindTaskPriorities(null).TaskPriorities.Where(x => page.Any(t => x.Id.Equals(t.PriorityId))).ToList(),
                TotalCount = found.Count,
                HasNextPage = hasNextPage
            };
        }

        private void CheckLookups(TaskModel task)
        {
            if (task.TypeId != null && !FindTaskTypes(null).TaskTypes.Any(x => x.Id.Equals(task.TypeId)))
            {
                InputIdNotFoundInDatabaseException.Throw("Task.TypeId", task.TypeId);
            }
            if (task.StatusId != null && !FindTaskStatuses(null).TaskStatuses.Any(x => x.Id.Equals(task.StatusId)))
            {
                InputIdNotFoundInDatabaseException.Throw("Task.StatusId", task.StatusId);
            }
            if (task.PriorityId != null && !FindTaskPriorities(null).TaskPriorities.Any(x => x.Id.Equals(task.PriorityId)))
            {
                InputIdNotFoundInDatabaseException.Throw("Task.PriorityId", task.PriorityId);
            }
        }
    }
}
