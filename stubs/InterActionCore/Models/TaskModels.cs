// Stands in for the core's task models (ZalsaRen.InterAction.API.Core.Models): a task with the fields of
// its 008 TaskData, and the criteria, return options and advanced search of a task search.
using System.Collections.Generic;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.Core.Models
{
    public class TaskModel : ModelObject<DomainId>
    {
        public string Name { get; set; }
        /// <summary>What a sort on TaskSortFields.DisplayName orders by.</summary>
        public string DisplayName => Name;
        public string DueDate { get; set; }
        public string CompletionDate { get; set; }
        public DomainId StatusId { get; set; }
        public DomainId PriorityId { get; set; }
        public DomainId TypeId { get; set; }
        public bool? IsPrivate { get; set; }
        public List<DomainId> AssignedToIds { get; set; }
        public List<DomainId> AssociatedContactIds { get; set; }
        public List<DomainId> ManagedByIds { get; set; }
        public List<DomainId> RegardedMilestoneIds { get; set; }
        public List<DomainId> RegardedProjectIds { get; set; }
        public string CompletionNotes { get; set; }
        public string Notes { get; set; }
        public string LastEditId { get; set; }
        public string LastEditDateTime { get; set; }
        public string CreateId { get; set; }
        public string CreateDateTime { get; set; }
    }

    public class TaskSearchCriteriaModel : TransportCopyModel
    {
        public TaskSearchCriteriaModel(TaskSearchCriteriaData data) : base(data)
        {
        }

        public DomainId Id { get; set; }
        public DomainId MilestoneId { get; set; }
        public DomainId ProjectId { get; set; }
    }

    public class TaskReturnOptionsModel
    {
        public TaskReturnOptionsModel()
        {
        }

        public TaskReturnOptionsModel(TaskReturnOptionsData data)
        {
            IncludeQueryResults = data.IncludeQueryResults;
            AssignedToUsers = data.IncludeAssignedToUsers;
            ManagedByUsers = data.IncludeManagedByUsers;
            RegardedProjects = data.IncludeRegardedProjects;
            RegardedMilestones = data.IncludeRegardedMilestones;
            AssociatedContacts = data.IncludeAssociatedContacts;
            TaskTypes = data.IncludeTaskTypes;
            TaskStatuses = data.IncludeTaskStatuses;
            TaskPriorities = data.IncludeTaskPriorities;
        }

        public bool? IncludeQueryResults { get; set; }
        public bool? AssignedToUsers { get; set; }
        public bool? ManagedByUsers { get; set; }
        public bool? RegardedProjects { get; set; }
        public bool? RegardedMilestones { get; set; }
        public bool? AssociatedContacts { get; set; }
        public bool? TaskTypes { get; set; }
        public bool? TaskStatuses { get; set; }
        public bool? TaskPriorities { get; set; }

        /// <summary>The tasks themselves are returned unless asked not to; related items only when asked for.</summary>
        public void FillInDefaultValuesForNull()
        {
            IncludeQueryResults = IncludeQueryResults ?? true;
            AssignedToUsers = AssignedToUsers ?? false;
            ManagedByUsers = ManagedByUsers ?? false;
            RegardedProjects = RegardedProjects ?? false;
            RegardedMilestones = RegardedMilestones ?? false;
            AssociatedContacts = AssociatedContacts ?? false;
            TaskTypes = TaskTypes ?? false;
            TaskStatuses = TaskStatuses ?? false;
            TaskPriorities = TaskPriorities ?? false;
        }
    }

    /// <summary>The advanced search text is matched against the task's name and notes.</summary>
    public class TaskAdvancedSearchModel
    {
        public TaskAdvancedSearchModel(string expression)
        {
            Expression = expression ?? string.Empty;
        }

        public string Expression { get; private set; }
    }

    public class TaskAdvancedSearchOptionsModel : TransportCopyModel
    {
        public TaskAdvancedSearchOptionsModel(TaskAdvancedSearchOptionsData data) : base(data)
        {
        }
    }
}
