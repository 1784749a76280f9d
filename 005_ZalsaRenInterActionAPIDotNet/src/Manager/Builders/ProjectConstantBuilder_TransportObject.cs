/*
 * Holds the BuildTransportObject member of the partial ProjectConstantBuilder. The member takes a
 * ProjectConstant and is declared to return ProjectConstantData.
 */
using System;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal partial class ProjectConstantBuilder
    {
        public ProjectConstantData BuildTransportObject(ProjectConstant source)
        {
            throw new NotImplementedException();
        }
    }
}
