/*
 * Ties ProjectRelationshipTypeData to ProjectRelationshipType through IBuilder and declares no
 * members of its own.
 */
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal interface IProjectRelationshipTypeBuilder : IBuilder<ProjectRelationshipTypeData, ProjectRelationshipType>
    {
    }
}
