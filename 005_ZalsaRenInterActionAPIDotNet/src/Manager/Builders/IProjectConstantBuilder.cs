/*
 * Specializes IBuilder for ProjectConstantData and ProjectConstant, declaring the
 * ProjectConstant-to-transport conversion directly on this interface.
 */
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal interface IProjectConstantBuilder : IBuilder<ProjectConstantData, ProjectConstant>
    {
        ProjectConstantData BuildTransportObject(ProjectConstant source);
    }
}
