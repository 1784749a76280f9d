using System;
using System.Collections.Generic;
using System.ComponentModel;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Manager;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Projects
{
    /// <summary>
    /// Base class defining a project or matter at ZalsaRen Interaction.  Application code cannot subclass this type - use
    /// the subclasses that are provided.
    /// </summary>
    public abstract class Project : DomainObject, IModificationInfo
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        protected Project()
        {
            // The adapter starts empty but already tagged with this subclass's module, so fields
            // can be set on a new project before it has been loaded or saved.
            ProjectAdapter = new ProjectAdapter(ModuleId);
        }
        #endregion

        #region Overridden DomainObject methods
        /// <summary>
        /// Load the details of this project (except custom fields - those are loaded on demand when users access them)
        /// from the data store.
        /// </summary>
        protected override void Load()
        {
            // Without a connection nothing is fetched, and the object keeps whatever values it
            // already holds.
            if (this.Connection != null)
            {
                // Load the details from the data store
                RawProject rp = Connection.Projects.GetProject(this.Id);

                // Get the appropriate object instance and save its details
                Project p = ProjectBuilder.BuildAppropriateProject(rp, Connection);
                // The whole adapter is swapped for the freshly built one rather than copied field
                // by field, so any field edits made on this instance before loading are dropped.
                this.ProjectAdapter = p.ProjectAdapter;
                // Name is stored in the adapter, which has just been replaced, so this assignment
                // writes the loaded name back through the setter and can mark the Name field as
                // changed.
                Name = p.Name;
                m_client = p.m_client;
                m_managedBy = p.m_managedBy;
                m_types = p.m_types;
                m_primaryProjectType = p.m_primaryProjectType;
                m_IsFavorite = p.m_IsFavorite;
                SetCreatedInfo(p.GetCreatedInfo());
                SetLastModifiedInfo(p.GetLastModifiedInfo());
            }
        }

        /// <summary>
        /// Projects fields.
        /// </summary>
        public Dictionary<DomainId, ProjectField> Fields
        {
            get { return ProjectAdapter.Fields; }
        }

        /// <summary>
        /// Displays the name of the project.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Falls back to the base text when the name is null or empty, so an unnamed project
            // still shows something readable.
            if (String.IsNullOrEmpty(Name))
            {
                return base.ToString();
            }
            return Name;
        }

        /// <summary>
        /// Reset the pendingaction in the FieldList
        /// </summary>
        internal override void ResetPendingAction()
        {
            // Field, type and primary-type flags are cleared before the base flag, so after a save
            // no part of the project still reports a pending change.
            if (Fields != null)
            {
                foreach (ProjectField pf in Fields.Values)
                {
                    if (pf != null)
                    {
                        pf.ResetPendingAction();
                    }
                }
            }
            if (ProjectTypes != null && ProjectTypes.Count > 0)
            {
                foreach (ProjectType pt in ProjectTypes)
                {
                    pt.ResetPendingAction();
                }
            }
            // The primary type is also kept in ProjectTypes and is usually reset twice; it is
            // reset again here in case it was removed from the list.
            if (PrimaryProjectType != null)
            {
                PrimaryProjectType.ResetPendingAction();
            }
            base.ResetPendingAction();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns the ModuleId the current Project is associated with
        /// </summary>
        public abstract DomainId ModuleId { get; }

        /// <summary>
        /// Information about when this object was created. Read-only.
        /// </summary>
        public ModificationInfo Created
        {
            get { return GetCreatedInfo(); }
            internal set { SetCreatedInfo(value); }
        }

        /// <summary>
        /// Information about when this object was last modified. Read-only.
        /// </summary>
        public ModificationInfo LastModified
        {
            get { return GetLastModifiedInfo(); }
            internal set { SetLastModifiedInfo(value); }
        }

        internal RawProject OldProject { get; set; }

        /// <summary>
        /// The name of the project.
        /// </summary>
        public string Name
        {
            get
            {
                // HandleGhost loads the project on first read, so reading a property can trigger a
                // call to the data store.
                HandleGhost();
                return ProjectAdapter.GetFieldValue(InterActionConstants.ProjectFieldId.Name);
            }

            set { ProjectAdapter.SetFieldValue(InterActionConstants.ProjectFieldId.Name, value); }
        }

        /// <summary>
        /// Number of the client whose matter this is.
        /// </summary>
        public string ClientNumber
        {
            get
            {
                HandleGhost();
                return ProjectAdapter.GetFieldValue(InterActionConstants.ProjectFieldId.ClientNumber);
            }

            set { ProjectAdapter.SetFieldValue(InterActionConstants.ProjectFieldId.ClientNumber, value); }
        }

        /// <summary>
        /// Provides more detailed information about the project.
        /// </summary>
        public string Description
        {
            get
            {
                HandleGhost();
                return ProjectAdapter.GetFieldValue(InterActionConstants.ProjectFieldId.Description);
            }

            set { ProjectAdapter.SetFieldValue(InterActionConstants.ProjectFieldId.Description, value); }
        }

        /// <summary>
        /// The current status of the project.
        /// </summary>
        public string Status
        {
            get
            {
                HandleGhost();
                return ProjectAdapter.Status;
            }

            set
            {
                HandleGhost();
                ProjectAdapter.Status = value;
            }
        }

        /// <summary>
        /// List of project types.
        /// </summary>
        public IList<ProjectType> ProjectTypes
        {
            get
            {
                HandleGhost();
                // The list is created on first access, so callers never receive null and items
                // they add are kept on this instance.
                if (m_types == null)
                {
                    m_types = new DomainObjectList<ProjectType>();
                }
                return m_types;
            }
        }

        /// <summary>
        /// Primary project type.
        /// </summary>
        public ProjectType PrimaryProjectType
        {
            get
            {
                HandleGhost();
                return m_primaryProjectType;
            }
            set
            {
                // The previous primary type is removed from ProjectTypes by Id, not by reference,
                // so a separately loaded copy with the same Id is still removed.
                if(m_primaryProjectType != null)
                {
                    ProjectType remove = null;
                    foreach (ProjectType pt in ProjectTypes)
                    {
                        if (pt.Id.Equals(m_primaryProjectType.Id))
                        {
                            remove = pt;
                            break;

                        }
                    }
                    if(remove != null)
                    {
                        ProjectTypes.Remove(remove);
                    }
                }
                if (value != null)
                {
                    // The new type is marked as loaded so reading it does not trigger a separate
                    // load from the store.
                    value.MarkLoaded();
                }
                m_primaryProjectType = value;
                if (m_primaryProjectType != null)
                {
                    m_primaryProjectType.PendingAction = UpdateActionIndicator.Update;
                    ProjectType obj = null;
                    // The type is added to the list only when no entry has its Id, so the same
                    // type is never listed twice; an entry already there keeps its own object.
                    foreach (ProjectType pt in ProjectTypes)
                    {
                        if (pt.Id.Equals(m_primaryProjectType.Id))
                        {
                            obj = m_primaryProjectType;
                            break;
                        }
                    }
                    if (obj == null)
                    {
                        ProjectTypes.Add(m_primaryProjectType);
                        foreach (ProjectType pt in ProjectTypes)
                        {
                            if (pt.Id.Equals(m_primaryProjectType.Id))
                            {
                                m_primaryProjectType.PendingAction = UpdateActionIndicator.Update;
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Object representing the client data for this project.
        /// </summary>
        public ProjectMember Client
        {
            get
            {
                HandleGhost();
                return m_client;
            }

            set { SetValue("Client", ref m_client, value); }
        }

        /// <summary>
        /// Object representing the managed by data for this project.
        /// </summary>
        public ProjectMember ManagedBy
        {
            get
            {
                HandleGhost();

                return m_managedBy;
            }

            // The change is recorded as "ManagedByIds", which differs from the property name, so
            // change tracking keyed by name must use that string.
            set { SetValue("ManagedByIds", ref m_managedBy, value); }
        }

        /// <summary>
        /// Flag to determine if the current projet is favorite item or not
        /// </summary>
        public bool IsFavorite
        {
            get
            {
                HandleGhost();
                return m_IsFavorite;
            }
            internal set
            {
                SetValue("IsFavorite", ref m_IsFavorite, value);
            }
        }
        #endregion

        private ProjectMember m_client;
        private ProjectMember m_managedBy;
        private bool m_IsFavorite;
        private IList<ProjectType> m_types = null;
        private ProjectType m_primaryProjectType = null;

        internal ProjectAdapter ProjectAdapter { get; set; }
    }
}
