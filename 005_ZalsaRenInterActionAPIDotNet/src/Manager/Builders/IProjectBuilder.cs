/*
 * Specializes IBuilder for ProjectData and RawProject, adding a method that fills an existing
 * RawProject from ProjectData.
 */
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal interface IProjectBuilder : IBuilder<ProjectData, RawProject>
    {
        void PopulateProjectDomainObject(RawProject projectDomain, ProjectData projectTransport);
    }
}
