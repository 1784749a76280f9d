using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Project member builder that can attach the member's project.
    /// </summary>
    internal interface IProjectMemberBuilder : IBuilder<ProjectMemberData, ProjectMember>
    {
        ProjectMember PopulateProjectMember(ProjectMemberData source, RawProject projectForMember);
    }
}
