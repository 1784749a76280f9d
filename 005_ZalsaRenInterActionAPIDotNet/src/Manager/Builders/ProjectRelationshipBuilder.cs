using System.Collections.Generic;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.Transport.Objects;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    #region class ProjectRelationshipBuilder

    /// <summary>
    /// Related projects are handed in already loaded; this builder does not fetch them.
    /// </summary>
    internal class ProjectRelationshipBuilder : Builder, IProjectRelationshipBuilder
    {

        #region BuildDomainObject(ProjectRelationshipData projectRelationshipData, Dictionary<DomainId, Project> relatedProjects, Project startingProject)

        /// <summary>
        /// Converts a Transport object into a domain object. 
        /// This overloaded version is used where there is both a project relationship and a project which has been loaded.
        /// </summary>
        /// <param name="projectRelationshipData">Transport object</param>
        /// <param name="relatedProjects">Related projects by id</param>
        /// <param name="startingProject">Project</param>
        /// <returns>Project relationship</returns>
        public ProjectRelationship BuildDomainObject(ProjectRelationshipData projectRelationshipData, Dictionary<DomainId, Project> relatedProjects, Project startingProject)
        {
            ProjectRelationship projectRelationship = BuildDomainObject(projectRelationshipData);

            // An empty dictionary leaves RelatedProject unset. A non-empty one must hold the
            // related id, otherwise the indexer throws KeyNotFoundException.
            if (relatedProjects.Count > 0)
            {
                projectRelationship.RelatedProject = relatedProjects[DomainId.Parse(projectRelationshipData.RelatedProjectId)];
            }

            // The starting project is attached even when no related project was found.
            projectRelationship.Project = startingProject;

            return projectRelationship;
        }

        #endregion

        #region BuildDomainObject(ProjectRelationshipData projectRelationshipData)

        /// <summary>
        /// Converts a transport object into a domain object. 
        /// This overloaded version is used where the project relationship does not have a related project and project to use at time of creation.
        /// </summary>
        /// <param name="projectRelationshipData">Transport object</param>
        /// <returns>Project relationship</returns>
        public ProjectRelationship BuildDomainObject(ProjectRelationshipData projectRelationshipData)
        {
            // Null input gives null here, but the three-argument overload would then dereference
            // that null and throw.
            if (projectRelationshipData == null)
                return null;

            ProjectRelationship projectRelationship = new ProjectRelationship();
            projectRelationship.ProjectRelationshipType = new ProjectRelationshipType();
            // ProjectRelationshipType must be present on the transport object; only its id and
            // name are copied, and the project links are left to the caller.
            projectRelationship.ProjectRelationshipType.Id = DomainId.Parse(projectRelationshipData.ProjectRelationshipType.Id);
            projectRelationship.ProjectRelationshipType.Name = projectRelationshipData.ProjectRelationshipType.Name;

            return projectRelationship;
        }

        #endregion

        #region BuildTransportObject(ProjectRelationship source)

        public ProjectRelationshipData BuildTransportObject(ProjectRelationship source)
        {
            ProjectRelationshipData relationData = new ProjectRelationshipData();
            // Project, RelatedProject and the relationship type must all be set on the domain
            // object, because each one is dereferenced with no null check.
            relationData.ProjectId = source.Project.Id.ToString();
            relationData.RelatedProjectId = source.RelatedProject.Id.ToString();

            relationData.ProjectRelationshipType = new ProjectRelationshipTypeData();
            relationData.ProjectRelationshipType.Id = source.ProjectRelationshipType.Id.ToString();
            relationData.ProjectRelationshipType.Name = source.ProjectRelationshipType.Name;

            return relationData;
        }

        #endregion
    }
    #endregion
}
