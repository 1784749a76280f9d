/*
 * Turns the caller's task return choices into the transport data object sent with a task query.
 * BuildTransportReturnFields builds a fresh TaskReturnOptionsData on each call, takes the sort
 * context from the inherited BuildSortingInfo, and copies the eight include flags across one to
 * one.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
	public class TaskReturnOptions : ReturnOptions<TaskSortFields, TaskReturnOptionsData>
	{
		public bool IncludeAssociatedContacts { get; set; }
		public bool IncludeRegardedProjects { get; set; }
		public bool IncludeRegardedMilestones { get; set; }
		public bool IncludeManagedByUsers { get; set; }
		public bool IncludeAssignedToUsers { get; set; }
		public bool IncludeTaskTypes { get; set; }
		public bool IncludeTaskStatuses { get; set; }
		public bool IncludeTaskPriorities { get; set; }

		internal override TaskReturnOptionsData BuildTransportReturnFields()
		{
			TaskReturnOptionsData result = new TaskReturnOptionsData();
			// Query results and a total count are always requested, whatever is set on this
			// object. Include flags the caller never set are sent as false.
			result.IncludeQueryResults = true;
			result.IncludeTotalCount = true;
			result.SortContext = BuildSortingInfo();
			result.IncludeAssociatedContacts = IncludeAssociatedContacts;
			result.IncludeRegardedProjects = IncludeRegardedProjects;
			result.IncludeRegardedMilestones = IncludeRegardedMilestones;
			result.IncludeManagedByUsers = IncludeManagedByUsers;
			result.IncludeAssignedToUsers = IncludeAssignedToUsers;
			result.IncludeTaskTypes = IncludeTaskTypes;
			result.IncludeTaskStatuses = IncludeTaskStatuses;
			result.IncludeTaskPriorities = IncludeTaskPriorities;
			return result;
		}
	}
}
