// Stands in for the core's task priority, status and type models (ZalsaRen.InterAction.API.Core.Models); the
// 008 search criteria of these look-ups carry no fields of their own: the server's Get operations send the id
// wanted as the criteria's RequestId.
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.Core.Models
{
    public class TaskPriorityModel
    {
        public DomainId Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsOutOfBox { get; set; }
    }

    public class TaskStatusModel
    {
        public DomainId Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsOutOfBox { get; set; }
    }

    public class TaskTypeModel
    {
        public DomainId Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsOutOfBox { get; set; }
        public int ExpirationDays { get; set; }
        public bool IsExpirationOverridable { get; set; }
        public bool IsActive { get; set; }
        public DomainId TaskGroupId { get; set; }
    }

    public class TaskPrioritySearchCriteriaModel
    {
        public TaskPrioritySearchCriteriaModel(TaskPrioritySearchCriteriaData data)
        {
            Id = data.RequestId;
        }

        /// <summary>Only the row of this id, when given.</summary>
        public string Id { get; set; }
    }

    public class TaskStatusSearchCriteriaModel
    {
        public TaskStatusSearchCriteriaModel(TaskStatusSearchCriteriaData data)
        {
            Id = data.RequestId;
        }

        /// <summary>Only the row of this id, when given.</summary>
        public string Id { get; set; }
    }

    public class TaskTypeSearchCriteriaModel
    {
        public TaskTypeSearchCriteriaModel(TaskTypeSearchCriteriaData data)
        {
            Id = data.RequestId;
        }

        /// <summary>Only the row of this id, when given.</summary>
        public string Id { get; set; }
    }
}
