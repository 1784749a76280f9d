using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Projects
{
    /// <summary>
    /// Represents a relationship between two projects. 
	/// ProjectRelationships, like Relationships, may not actually include 
	/// both of the projects they relate.  The Project and RelatedProject 
	/// properties need not always be non-null.
    /// </summary>
    public class ProjectRelationship : UpdateableObject
    { 
        private ProjectRelationshipType m_projectRelationshipType;
        private Project m_relatedProject;
        private Project m_project;

        /// <summary>
        /// Gets or sets the project for this relationship.
        /// </summary>
        /// <seealso cref="ZalsaRen.InterAction.API.DotNet.Domain.Project"/>
        public Project Project
        {
            get { return m_project; }
            // Goes through SetValue under the given property name, so a change is recorded and
            // notified instead of just stored.
            set { SetValue("Project", ref m_project, value); }
        }

        /// <summary>
        /// Gets or sets the related project for the relationship.
        /// </summary>
        /// <seealso cref="ZalsaRen.InterAction.API.DotNet.Domain.Project"/>
        public Project RelatedProject
        {
            get { return m_relatedProject; }
            set { SetValue("RelatedProject", ref m_relatedProject, value); }
        }

        /// <summary>
        /// Indicates the type of relationship - e.g. Child, Parent.
        /// </summary>
        /// <seealso cref="ZalsaRen.InterAction.API.DotNet.Domain.Project"/>
        public ProjectRelationshipType ProjectRelationshipType
        {
            get { return m_projectRelationshipType; }
            set 
			{ 
				SetValue("ProjectRelationshipType", ref m_projectRelationshipType, value); 
			}
        }
    }
}
