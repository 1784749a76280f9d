using System;
using System.Collections.Generic;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Projects
{
    /// <remarks>
    /// Additionally, projects have what is called a search definition; this is an XML
    /// document that exists as part of the Type, since project searches are performed
    /// according to the user's workgroup and project type.
    /// </remarks>
    /// <seealso cref="ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria.ProjectTypeSearchCriteria"/>
    /// <seealso cref="ZalsaRen.InterAction.API.DotNet.Domain.Project"/>
    public class ProjectType : DomainObject, IModificationInfo
    {
        private string m_name;

        private string m_pluralName;

        private System.Nullable<bool> m_isEditable;

        private string m_relatedData;

        /// <summary>
        /// Lazy load by Id inside the type's module. With no connection, or no match, the fields
        /// stay as they were.
        /// </summary>
        protected override void Load()
        {
            if (Connection != null)
            {
                Manager.SearchCriteria.ProjectTypeSearchCriteria searchCriteria = new Manager.SearchCriteria.ProjectTypeSearchCriteria();
                searchCriteria.Id = Id;

                // Uses this instance's ModuleId, so that value must be set before a ghost is read.
                IList<ProjectType> list = Connection.Projects.FindProjectTypes(searchCriteria, ModuleId);

                if (list.Count > 0)
                    CopyFrom(list[0]);
            }
        }

        public string Name
        {
            get { HandleGhost(); return m_name; }
            set { SetValue<string>("Name", ref m_name, value); }
        }

        public string PluralName
        {
            get { HandleGhost(); return m_pluralName; }
            set { SetValue<string>("PluralName", ref m_pluralName, value); }
        }

        public System.Nullable<bool> IsEditable
        {
            get { HandleGhost(); return m_isEditable; }
            set { SetValue<System.Nullable<bool>>("IsEditable", ref m_isEditable, value); }
        }

        public string RelatedData
        {
            get { HandleGhost(); return m_relatedData; }
            set { SetValue<string>("RelatedData", ref m_relatedData, value); }
        }

        bool m_isActive;
        public bool IsActive
        {
            get { HandleGhost(); return m_isActive; }
            // The change is reported under "Active", not "IsActive", so anything listening for the
            // property name must use "Active".
            set { SetValue("Active", ref m_isActive, value); }
        }

        bool m_isSearchable;
        public bool IsSearchable
        {
            get { HandleGhost(); return m_isSearchable; }
            set { SetValue("IsSearchable", ref m_isSearchable, value); }
        }

        /// <summary>
        /// Gets whether the project type can be added by the current user.
        /// </summary>
        internal bool CanAdd { get; set; }

        /// <summary>
        /// Gets whether the project type can be viewed by the current user.
        /// </summary>
        internal bool CanView { get; set; }

        /// <summary>
        /// Plain property that does not call HandleGhost. It is not filled in by Load.
        /// </summary>
        public DomainId ModuleId { get; set; }

        /// <summary>
        /// Gets the field definition collection for this project type. These 
        /// are actually unique to workgroups, but the DotNetAPI pretends that 
        /// definitions only have project types, and workgroups dictate security.
        /// </summary>
        public IList<ProjectFieldDefinition> FieldDefinitions { get; set; }

        /// <summary>
        /// Gets the list of roles for this project type.
        /// </summary>
        public IList<ProjectRole> Roles { get; set; }

        /// <summary>
        /// Gets a value indicating when and by whom the ProjectType was created.
        /// </summary>
        public ModificationInfo Created
        {
            get { return GetCreatedInfo(); }
            internal set { SetCreatedInfo(value); }
        }

        /// <summary>
        /// Gets a value indicating when and by whom the ProjectType was last edited.
        /// </summary>
        public ModificationInfo LastModified
        {
            get { return GetLastModifiedInfo(); }
            internal set { SetLastModifiedInfo(value); }
        }

        /// <summary>
        /// Returns the name of the project type.
        /// </summary>
        /// <returns>The name of the project type. If the name hasn't been set,
        /// the results of Object.ToString() will be returned (which is typically
        /// the name of the object type).</returns>
        public override string ToString()
        {
            // Reads the backing field directly, so ToString never triggers a lazy load.
            if (String.IsNullOrEmpty(m_name))
                return base.ToString();

            return m_name;
        }        
    }
}
