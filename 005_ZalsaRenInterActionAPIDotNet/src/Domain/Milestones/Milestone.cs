/*
 * Represents a milestone whose scalar properties call HandleGhost before each read and SetValue on
 * each write, and whose seven related collections are list objects bound to nested populator
 * classes. The constructor ties every collection to a populator that holds this milestone. Adding
 * or removing an item in any of them raises the milestone's PendingAction from NONE to UPDATE.
 * Load fetches the milestone by Id through Connection.Milestones with every include flag set, then
 * copies the first result's fields and lists into this instance. IsUpdateNeeded also reports a
 * change when any single issue or objective has its own pending action.
 */
using System;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.DotNet.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Milestones {
	/// <summary>
	/// Created and LastModified at the end of the class satisfy IModificationInfo by delegating to
	/// the base class helpers.
	/// </summary>
	public class Milestone : DomainObject, IModificationInfo {
		private string m_name;
		private DateTime? m_dueDate;
		private DateTime? m_completionDate;
		private string m_targetValue;
		private string m_notes;
		private MilestoneType m_type;
		private MilestoneSubType m_subType;
		private MilestonePriority m_priority;
		private MilestoneStatus m_status;
		private DateTime? m_startDate;
		private Milestone m_parent;
		private IList<User> m_assignedTo;
		private IList<Contact> m_associatedContacts;
		private IList<MilestoneRelationshipInformation> m_regardedRelationships;
		private IList<Project> m_regardedProjects;
		private IList<MilestoneIssue> m_issues;
		private IList<MilestoneObjective> m_objectives;
		private IList<Milestone> m_children;

		#region Constructor(s)

		/// <summary>
		/// Each collection gets a populator constructed with this instance, so edits to any list
		/// can mark this milestone for update. Issues and objectives use DomainObjectList; the
		/// other five use LazyList.
		/// </summary>
		public Milestone() {
			m_regardedProjects = new LazyList<Project>(new ProjectPopulator(this));
			m_regardedRelationships = new LazyList<MilestoneRelationshipInformation>(new RelationshipPopulator(this));
			m_assignedTo = new LazyList<User>(new MilestoneUsersPopulator(this));
			m_associatedContacts = new LazyList<Contact>(new AssociatedContactPopulator(this));
			m_issues = new DomainObjectList<MilestoneIssue>(new IssuePopulator(this));
			m_objectives = new DomainObjectList<MilestoneObjective>(new ObjectivePopulator(this));
			m_children = new LazyList<Milestone>(new ChildPopulator(this));
		}

		#endregion

		#region DomainObject Methods

		/// <summary>
		/// 	Loads all properites of this object.
		/// </summary>
		protected override void Load() {
			// With no connection the method returns without fetching, and every field keeps its
			// current value.
			if (Connection != null) {
				// Only Id is set on the criteria, so the search is narrowed to this milestone's
				// identifier alone.
				MilestoneSearchCriteria searchCriteria = new MilestoneSearchCriteria();
				searchCriteria.Id = Id;

				MilestoneReturnOptions returnOptions = new MilestoneReturnOptions();
				returnOptions.IncludeAssignedTo = true;
				returnOptions.IncludeAssociatedContacts = true;
				returnOptions.IncludeMilestonePriorities = true;
				returnOptions.IncludeMilestoneStatuses = true;
				returnOptions.IncludeMilestoneSubTypes = true;
				returnOptions.IncludeMilestoneTypes = true;
				returnOptions.IncludeRegardedProjects = true;
				returnOptions.IncludeRegardedRelationships = true;

				// NoPaging asks for the whole result in one list rather than a page of it.
				IList<Milestone> milestones = Connection.Milestones.FindMilestones(searchCriteria, returnOptions, new PageContext(PagingMode.NoPaging));
				// An empty result leaves the object unchanged; if several milestones come back,
				// only the first is used. After CopyFrom, each collection is passed to CopyList
				// separately, with this instance's list first and the fetched milestone's list
				// second.
				if (milestones.Count > 0) {
					CopyFrom(milestones[0]);

					CopyList(AssignedTo, milestones[0].AssignedTo);
					CopyList(AssociatedContacts, milestones[0].AssociatedContacts);
					CopyList(RegardedProjects, milestones[0].RegardedProjects);
					CopyList(RegardedRelationships, milestones[0].RegardedRelationships);
					CopyList(Issues, milestones[0].Issues);
					CopyList(Objectives, milestones[0].Objectives);
					CopyList(Children, milestones[0].Children);
				}
			}
		}

		#endregion

		/// <summary>
		/// Every scalar property follows the same pattern: the getter calls HandleGhost before
		/// returning its field, and the setter passes the property's own name to SetValue.
		/// </summary>
		public string Name {
			get {
				HandleGhost();
				return m_name;
			}
			set { SetValue("Name", ref m_name, value); }
		}

		public DateTime? DueDate {
			get {
				HandleGhost();
				return m_dueDate;
			}
			set { SetValue("DueDate", ref m_dueDate, value); }
		}

		public DateTime? CompletionDate {
			get {
				HandleGhost();
				return m_completionDate;
			}
			set { SetValue("CompletionDate", ref m_completionDate, value); }
		}

		public DateTime? StartDate {
			get {
				HandleGhost();
				return m_startDate;
			}
			set { SetValue("StartDate", ref m_startDate, value); }
		}

		public string TargetValue {
			get {
				HandleGhost();
				return m_targetValue;
			}
			set { SetValue("TargetValue", ref m_targetValue, value); }
		}

		public string Notes {
			get {
				HandleGhost();
				return m_notes;
			}
			set { SetValue("Notes", ref m_notes, value); }
		}

		public MilestoneType Type {
			get {
				HandleGhost();
				return m_type;
			}
			set { SetValue("Type", ref m_type, value); }
		}

		public MilestoneSubType SubType {
			get {
				HandleGhost();
				return m_subType;
			}
			set { SetValue("SubType", ref m_subType, value); }
		}

		public MilestonePriority Priority {
			get {
				HandleGhost();
				return m_priority;
			}
			set { SetValue("Priority", ref m_priority, value); }
		}

		public MilestoneStatus Status {
			get {
				HandleGhost();
				return m_status;
			}
			set { SetValue("Status", ref m_status, value); }
		}

		/// <summary>
		/// Inside the nested populators, the name Parent resolves to the populator's inherited
		/// member, not to this property.
		/// </summary>
		public Milestone Parent {
			get {
				HandleGhost();
				return m_parent;
			}
			set { SetValue("Parent", ref m_parent, value); }
		}

		/// <summary>
		/// The collection properties have no setters, so callers change a list's contents rather
		/// than replace the list object bound to its populator.
		/// </summary>
		public IList<User> AssignedTo {
			get {
				HandleGhost();
				return m_assignedTo;
			}
		}

		public IList<Contact> AssociatedContacts {
			get {
				HandleGhost();
				return m_associatedContacts;
			}
		}

		public IList<MilestoneIssue> Issues {
			get {
				HandleGhost();
				return m_issues;
			}
		}

		public IList<MilestoneObjective> Objectives {
			get {
				HandleGhost();
				return m_objectives;
			}
		}

		public IList<Project> RegardedProjects {
			get {
				HandleGhost();
				return m_regardedProjects;
			}
		}

		public IList<MilestoneRelationshipInformation> RegardedRelationships {
			get {
				HandleGhost();
				return m_regardedRelationships;
			}
		}

		public IList<Milestone> Children {
			get {
				HandleGhost();
				return m_children;
			}
		}

		/// <summary>
		/// Edits to a child issue or objective do not pass through the milestone's own setters, so
		/// they are checked here first. For example, with two issues at NONE and one objective at a
		/// non-NONE action, the second loop returns true before the base check runs. Reading Issues
		/// and Objectives also triggers HandleGhost.
		/// </summary>
		public override bool IsUpdateNeeded() {
			foreach (MilestoneIssue issue in Issues) {
				if (issue.PendingAction != UpdateActionIndicator.NONE) return true;
			}

			foreach (MilestoneObjective objective in Objectives) {
				if (objective.PendingAction != UpdateActionIndicator.NONE) return true;
			}

			return base.IsUpdateNeeded();
		}

		public override string ToString() {
			// Both a null name and an empty name fall back to the base representation.
			if (String.IsNullOrEmpty(m_name)) {
				return base.ToString();
			}

			return m_name;
		}

		#region Internal Classes

		#region Milestone Issues Populator
		/// <summary>
		/// Items returns a new, empty list on every read. Added and Removed only report the edit to
		/// the milestone.
		/// </summary>
		private class IssuePopulator : LazyList<MilestoneIssue>.AbstractPopulator {
			public IssuePopulator(Milestone parent) : base(parent) { }

			public override IList<MilestoneIssue> Items {
				get { return new List<MilestoneIssue>();  }
			}

			public override void Added(MilestoneIssue item) {
				// The NONE check keeps any pending action that is already set. A milestone at NONE
				// becomes UPDATE, while one already holding another value keeps it.
				if(Parent.PendingAction == UpdateActionIndicator.NONE) {
					Parent.PendingAction = UpdateActionIndicator.UPDATE;
				}
			}

			public override void Removed(MilestoneIssue item) {
				if(Parent.PendingAction == UpdateActionIndicator.NONE) {
					Parent.PendingAction = UpdateActionIndicator.UPDATE;
				}
			}
		}
		#endregion

		#region Milestone Objectives Populator
		/// <summary>
		/// Objectives use the same pattern as issues: an empty list for Items, and a NONE to UPDATE
		/// change on each add or remove.
		/// </summary>
		private class ObjectivePopulator : LazyList<MilestoneObjective>.AbstractPopulator {
			public ObjectivePopulator(Milestone parent) : base(parent) { }

			public override IList<MilestoneObjective> Items {
				get { return new List<MilestoneObjective>(); }
			}

			public override void Added(MilestoneObjective item) {
				if(Parent.PendingAction == UpdateActionIndicator.NONE) {
					Parent.PendingAction = UpdateActionIndicator.UPDATE;
				}
			}

			public override void Removed(MilestoneObjective item) {
				if(Parent.PendingAction == UpdateActionIndicator.NONE) {
					Parent.PendingAction = UpdateActionIndicator.UPDATE;
				}
			}
		}
		#endregion

		#region Milestone UsersPopulator
		/// <summary>
		/// Assigned users use the same pattern, so assigning or unassigning a user marks the
		/// milestone for update.
		/// </summary>
		private class MilestoneUsersPopulator : LazyList<User>.AbstractPopulator {
			public MilestoneUsersPopulator(Milestone parent) : base(parent) { }

			public override IList<User> Items {
				get { return new List<User>(); }
			}

			public override void Added(User item) {
				if(Parent.PendingAction == UpdateActionIndicator.NONE) {
					Parent.PendingAction = UpdateActionIndicator.UPDATE;
				}
			}

			public override void Removed(User item) {
				if(Parent.PendingAction == UpdateActionIndicator.NONE) {
					Parent.PendingAction = UpdateActionIndicator.UPDATE;
				}
			}
		}
		#endregion

		#region Milestone Associated Contact Populator
		/// <summary>
		/// Associated contacts use the same pattern.
		/// </summary>
		private class AssociatedContactPopulator : LazyList<Contact>.AbstractPopulator {
			public AssociatedContactPopulator(Milestone parent) : base(parent) { }

			public override IList<Contact> Items {
				get { return new List<Contact>();  }
			}

			public override void Added(Contact item) {
				if(Parent.PendingAction == UpdateActionIndicator.NONE) {
					Parent.PendingAction = UpdateActionIndicator.UPDATE;
				}
			}

			public override void Removed(Contact item) {
				if(Parent.PendingAction == UpdateActionIndicator.NONE) {
					Parent.PendingAction = UpdateActionIndicator.UPDATE;
				}
			}
		}
		#endregion

		#region Milestone Project Populator
		/// <summary>
		/// Regarded projects use the same pattern, building an empty list on each Items read.
		/// </summary>
		private class ProjectPopulator : LazyList<Project>.AbstractPopulator {

			public ProjectPopulator(Milestone parent) : base(parent) { }

			public override IList<Project> Items {
				get {
					IList<Project> list = new List<Project>();
					return list;
				}
			}

			public override void Added(Project item) {
				if (Parent.PendingAction == UpdateActionIndicator.NONE) {
					Parent.PendingAction = UpdateActionIndicator.UPDATE;
				}
			}

			public override void Removed(Project item) {
				if (Parent.PendingAction == UpdateActionIndicator.NONE) {
					Parent.PendingAction = UpdateActionIndicator.UPDATE;
				}
			}
		}
		#endregion

		#region Milestone Relationship Populator
		/// <summary>
		/// Regarded relationships use the same pattern as the other populators.
		/// </summary>
		private class RelationshipPopulator : LazyList<MilestoneRelationshipInformation>.AbstractPopulator {
			public RelationshipPopulator(Milestone parent) : base(parent) { }

			public override IList<MilestoneRelationshipInformation> Items {
				get {
					IList<MilestoneRelationshipInformation> list = new List<MilestoneRelationshipInformation>();
					return list;
				}
			}

			public override void Added(MilestoneRelationshipInformation item) {
				if (Parent.PendingAction == UpdateActionIndicator.NONE) {
					Parent.PendingAction = UpdateActionIndicator.UPDATE;
				}
			}

			public override void Removed(MilestoneRelationshipInformation item) {
				if (Parent.PendingAction == UpdateActionIndicator.NONE) {
					Parent.PendingAction = UpdateActionIndicator.UPDATE;
				}
			}
		}
		#endregion

		#region Child Milestone Populator
		/// <summary>
		/// Child milestones use the same pattern. Adding or removing a child marks this milestone,
		/// the one the populator was built with, and not the child.
		/// </summary>
		private class ChildPopulator : LazyList<Milestone>.AbstractPopulator {
			public ChildPopulator(Milestone parent) : base(parent) { }

			public override IList<Milestone> Items {
				get {
					IList<Milestone> list = new List<Milestone>();
					return list;
				}
			}

			public override void Added(Milestone item) {
				if (Parent.PendingAction == UpdateActionIndicator.NONE) {
					Parent.PendingAction = UpdateActionIndicator.UPDATE;
				}
			}

			public override void Removed(Milestone item) {
				if (Parent.PendingAction == UpdateActionIndicator.NONE) {
					Parent.PendingAction = UpdateActionIndicator.UPDATE;
				}
			}
		}
		#endregion
		#endregion

		public ModificationInfo Created {
			get { return GetCreatedInfo(); }
			// Only code in the same assembly can set the creation and last modified information.
			internal set { SetCreatedInfo(value); }
		}
		public ModificationInfo LastModified {
			get { return GetLastModifiedInfo(); }
			internal set { SetLastModifiedInfo(value); }
		}
	}
}
