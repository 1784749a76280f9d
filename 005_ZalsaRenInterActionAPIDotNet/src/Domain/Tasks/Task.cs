/*
 * Models a task whose scalar fields and five related-object lists (regarded milestones, regarded
 * projects, assigned users, associated contacts, managing users) are filled from the connection.
 * Load searches the task service by Id with every include flag on. It then copies the first
 * result's fields and each of its lists into this instance. Each list is a LazyList wired to a
 * nested populator. Adding or removing an item through a list moves the owning task's
 * PendingAction from NoAction to Update, so membership edits mark the task for update. Property
 * getters call HandleGhost before reading a field, and setters go through SetValue with the
 * property's name.
 */
using System;
using System.Collections.Generic;

using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.Milestones;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Tasks {
    public class Task : DomainObject, IModificationInfo {
        #region Variable declaration
        /// <summary>
        /// The related-object lists are readonly and created once in the constructor. CopyList in
        /// Load can therefore only change their contents, never replace the instances, so list
        /// references callers already hold stay valid after a load.
        /// </summary>
        private readonly IList<Milestone> m_regardedMilestones;
        private readonly IList<Project> m_regardedProjects;
        private readonly IList<User> m_assignedTo;
        private readonly IList<Contact> m_associatedContacts;
        private readonly IList<User> m_managedBy;

        private string m_name;
        /// <summary>
        /// Nullable, so an unset due date, completion date or privacy flag can be told apart from a
        /// default value.
        /// </summary>
        private DateTime? m_dueDate;
        private TaskStatus m_status;
        private DateTime? m_completionDate;
        private TaskPriority m_priority;
        private TaskType m_type;
        private bool? m_isPrivate;
        private string m_completionNotes;
        private string m_notes;
        #endregion VariableDeclaration

        public Task() {
            m_regardedMilestones = new LazyList<Milestone>(new MilestonePopulator(this));
            m_regardedProjects = new LazyList<Project>(new ProjectPopulator(this));
            // AssignedTo and ManagedBy each get their own TaskUsersPopulator instance, both bound
            // to this task.
            m_assignedTo = new LazyList<User>(new TaskUsersPopulator(this));
            m_associatedContacts = new LazyList<Contact>(new AssociatedContactPopulator(this));
            m_managedBy = new LazyList<User>(new TaskUsersPopulator(this));
        }

        /// <summary>
        /// Does nothing without a Connection. Otherwise it fetches this task by Id without paging.
        /// If the search returns no task, the object keeps its current values.
        /// </summary>
        protected override void Load() {
            if (Connection != null) {
                TaskSearchCriteria crit = new TaskSearchCriteria();
                crit.Id = Id;
                TaskReturnOptions ro = new TaskReturnOptions();
                // Related users, contacts, projects and milestones, plus the priority, status and
                // type lookups, are all requested so that one call returns everything the copies
                // below need.
                ro.IncludeAssignedToUsers = true;
                ro.IncludeAssociatedContacts = true;
                ro.IncludeManagedByUsers = true;
                ro.IncludeRegardedProjects = true;
                ro.IncludeRegardedMilestones = true;
                ro.IncludeTaskPriorities = true;
                ro.IncludeTaskStatuses = true;
                ro.IncludeTaskTypes = true;
                IList<Task> tasks = Connection.Tasks.FindTasks(crit, ro, new Manager.ReturnOptions.PageContext(Enumeration.PagingMode.NoPaging));
                if (tasks.Count > 0) {
                    // The five lists are copied one by one after CopyFrom. Both sides are read
                    // through the public getters, which call HandleGhost first.
                    CopyFrom(tasks[0]);
                    CopyList(RegardedMilestones, tasks[0].RegardedMilestones);
                    CopyList(RegardedProjects, tasks[0].RegardedProjects);
                    CopyList(AssignedTo, tasks[0].AssignedTo);
                    CopyList(AssociatedContacts, tasks[0].AssociatedContacts);
                    CopyList(ManagedBy, tasks[0].ManagedBy);
                }
            }
        }

        #region Populator Implementations
        /// <summary>
        /// Supplies a new empty starting list for a user collection and reacts to items being added
        /// or removed.
        /// </summary>
        private class TaskUsersPopulator : LazyList<User>.AbstractPopulator {
            public TaskUsersPopulator(Task parent) : base(parent) { }
            public override IList<User> Items {
                get {
                    return new List<User>();
                }
            }

            /// <summary>
            /// Only a NoAction state is raised to Update. Any other pending action already set on
            /// the task is left unchanged. Removed follows the same rule.
            /// </summary>
            public override void Added(User item) {
                if (Parent.PendingAction == UpdateActionIndicator.NoAction) {
                    Parent.PendingAction = UpdateActionIndicator.Update;
                }
            }

            public override void Removed(User item) {
                if (Parent.PendingAction == UpdateActionIndicator.NoAction) {
                    Parent.PendingAction = UpdateActionIndicator.Update;
                }
            }
        }

        /// <summary>
        /// Same pattern as TaskUsersPopulator, applied to the associated contacts list.
        /// </summary>
        private class AssociatedContactPopulator : LazyList<Contact>.AbstractPopulator {
            public AssociatedContactPopulator(Task parent) : base(parent) { }
            public override IList<Contact> Items {
                get {
                    return new List<Contact>();
                }
            }

            public override void Added(Contact item) {
                if (Parent.PendingAction == UpdateActionIndicator.NoAction) {
                    Parent.PendingAction = UpdateActionIndicator.Update;
                }
            }

            public override void Removed(Contact item) {
                if (Parent.PendingAction == UpdateActionIndicator.NoAction) {
                    Parent.PendingAction = UpdateActionIndicator.Update;
                }
            }
        }

        /// <summary>
        /// Same pattern as TaskUsersPopulator, applied to the regarded milestones list.
        /// </summary>
        private class MilestonePopulator : LazyList<Milestone>.AbstractPopulator {
            public MilestonePopulator(Task parent) : base(parent) { }
            public override IList<Milestone> Items {
                get {
                    return new List<Milestone>();
                }
            }

            public override void Added(Milestone item) {
                if (Parent.PendingAction == UpdateActionIndicator.NoAction) {
                    Parent.PendingAction = UpdateActionIndicator.Update;
                }
            }

            public override void Removed(Milestone item) {
                if (Parent.PendingAction == UpdateActionIndicator.NoAction) {
                    Parent.PendingAction = UpdateActionIndicator.Update;
                }
            }
        }

        /// <summary>
        /// Same pattern as TaskUsersPopulator, applied to the regarded projects list.
        /// </summary>
        private class ProjectPopulator : LazyList<Project>.AbstractPopulator {
            public ProjectPopulator(Task parent) : base(parent) { }
            public override IList<Project> Items {
                get {
                    return new List<Project>();
                }
            }

            public override void Added(Project item) {
                if (Parent.PendingAction == UpdateActionIndicator.NoAction) {
                    Parent.PendingAction = UpdateActionIndicator.Update;
                }
            }

            public override void Removed(Project item) {
                if (Parent.PendingAction == UpdateActionIndicator.NoAction) {
                    Parent.PendingAction = UpdateActionIndicator.Update;
                }
            }
        }
        #endregion Populator Implementations

        /// <summary>
        /// Each list getter calls HandleGhost and then returns the same readonly list instance
        /// every time.
        /// </summary>
        public IList<Milestone> RegardedMilestones { get { HandleGhost(); return m_regardedMilestones; } }

        public IList<Project> RegardedProjects { get { HandleGhost(); return m_regardedProjects; } }

        public IList<User> AssignedTo { get { HandleGhost(); return m_assignedTo; } }

        public IList<Contact> AssociatedContacts { get { HandleGhost(); return m_associatedContacts; } }

        public IList<User> ManagedBy { get { HandleGhost(); return m_managedBy; } }

        /// <summary>
        /// Reads m_name directly, without HandleGhost. A null or empty name falls back to the base
        /// class text.
        /// </summary>
        public override string ToString() {
            if (string.IsNullOrEmpty(m_name)) {
                return base.ToString();
            } else {
                return m_name;
            }
        }

        #region Properties
        /// <summary>
        /// Created and LastModified are kept through base-class helpers rather than fields of this
        /// class, and can be set only from within the assembly.
        /// </summary>
        public ModificationInfo Created { get { return GetCreatedInfo(); } internal set { SetCreatedInfo(value); } }
        public ModificationInfo LastModified { get { return GetLastModifiedInfo(); } internal set { SetLastModifiedInfo(value); } }
        public string Name { get { HandleGhost(); return m_name; } set { SetValue("Name", ref m_name, value); } }
        public DateTime? DueDate { get { HandleGhost(); return m_dueDate; } set { SetValue("DueDate", ref m_dueDate, value); } }
        public TaskStatus Status { get { HandleGhost(); return m_status; } set { SetValue("Status", ref m_status, value); } }
        public TaskPriority Priority { get { HandleGhost(); return m_priority; } set { SetValue("Priority", ref m_priority, value); } }
        public DateTime? CompletionDate { get { HandleGhost(); return m_completionDate; } set { SetValue("CompletionDate", ref m_completionDate, value); } }
        public TaskType Type { get { HandleGhost(); return m_type; } set { SetValue("Type", ref m_type, value); } }
        public bool? IsPrivate { get { HandleGhost(); return m_isPrivate; } set { SetValue("IsPrivate", ref m_isPrivate, value); } }
        public string CompletionNotes { get { HandleGhost(); return m_completionNotes; } set { SetValue("CompletionNotes", ref m_completionNotes, value); } }
        public string Notes { get { HandleGhost(); return m_notes; } set { SetValue("Notes", ref m_notes, value); } }
        #endregion Properties
    }
}
