using Interface.Foundation.Common;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Project relationship builder that resolves the related projects from a lookup.
    /// </summary>
    internal interface IProjectRelationshipBuilder : IBuilder<ProjectRelationshipData, ProjectRelationship>
    {
        ProjectRelationship BuildDomainObject(ProjectRelationshipData projectRelationshipData, Dictionary<DomainId, Project> relatedProjects, Project startingProject);
    }
}
