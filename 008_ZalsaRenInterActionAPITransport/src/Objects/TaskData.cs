/*
 * Defines the transport shape of a task and of the three lookup lists it refers to: priorities,
 * statuses and types. TaskData points at these only through StatusId, PriorityId and TypeId
 * strings, and at people, projects and milestones through lists of id strings, so the lookup
 * objects travel separately. Each class gives all its members Order 1, which the serializer writes
 * in alphabetical order within the class.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
	#region TaskData

	[DataContract(Name = "TaskData", Namespace = TransportConstants.DefaultNamespace)]
	public class TaskData : TransportDataObject
	{
		[DataMember(IsRequired = false, Order = 1)]
		public string Id { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string Name { get; set; }

		/// <summary>
		/// Dates are strings, so the serializer neither parses nor validates them, and both sides
		/// must agree on the format.
		/// </summary>
		[DataMember(IsRequired = false, Order = 1)]
		public string DueDate { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string CompletionDate { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string StatusId { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string PriorityId { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string TypeId { get; set; }

		/// <summary>
		/// Nullable, so a task can leave privacy unspecified, and null is written as a nil element.
		/// </summary>
		[DataMember(IsRequired = false, Order = 1)]
		public bool? IsPrivate { get; set; }

		/// <summary>
		/// Each id list may be null, empty or hold duplicates, and the class imposes no limit on
		/// it.
		/// </summary>
		[DataMember(IsRequired = false, Order = 1)]
		public List<string> AssignedToIds { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public List<string> AssociatedContactIds { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public List<string> ManagedByIds { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public List<string> RegardedMilestoneIds { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public List<string> RegardedProjectIds { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string CompletionNotes { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string Notes { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string LastEditId { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string LastEditDateTime { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string CreateId { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string CreateDateTime { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string UpdateAction { get; set; }
	}

	#endregion TaskData

	#region TaskPriorityData

	[DataContract(Name = "TaskPriorityData", Namespace = TransportConstants.DefaultNamespace)]
	public class TaskPriorityData : TransportDataObject
	{
		[DataMember(Order = 1)]
		public string Id { get; set; }

		[DataMember(Order = 1)]
		public string Name { get; set; }

		[DataMember(Order = 1)]
		public string Description { get; set; }

		/// <summary>
		/// A plain bool, so an absent element means false.
		/// </summary>
		[DataMember(Order = 1)]
		public bool IsOutOfBox { get; set; }
	}

	#endregion TaskPriorityData

	#region TaskStatusData

	[DataContract(Name = "TaskStatusData", Namespace = TransportConstants.DefaultNamespace)]
	public class TaskStatusData : TransportDataObject
	{
		[DataMember(Order = 1)]
		public string Id { get; set; }

		[DataMember(Order = 1)]
		public string Name { get; set; }

		[DataMember(Order = 1)]
		public string Description { get; set; }

		/// <summary>
		/// Named differently from the IsOutOfBox members of the sibling classes, and the element
		/// name on the wire follows this property name.
		/// </summary>
		[DataMember(Order = 1)]
		public bool OutOfBoxIndicator { get; set; }
	}

	#endregion TaskStatusData

	#region TaskTypeData

	[DataContract(Name = "TaskTypeData", Namespace = TransportConstants.DefaultNamespace)]
	public class TaskTypeData : TransportDataObject
	{
		[DataMember(Order = 1)]
		public string Id { get; set; }

		[DataMember(Order = 1)]
		public string Name { get; set; }

		[DataMember(Order = 1)]
		public string Description { get; set; }

		[DataMember(Order = 1)]
		public bool IsOutOfBox { get; set; }

		/// <summary>
		/// A plain int, so an absent element reads as 0, indistinguishable from an explicit zero.
		/// </summary>
		[DataMember(Order = 1)]
		public int ExpirationDays { get; set; }

		[DataMember(Order = 1)]
		public bool IsExpirationOverridable { get; set; }

		[DataMember(Order = 1)]
		public bool IsActive { get; set; }

		/// <summary>
		/// The group is referenced only by id.
		/// </summary>
		[DataMember(Order = 1)]
		public string TaskGroupId { get; set; }
	}

	#endregion TaskTypeData
}
