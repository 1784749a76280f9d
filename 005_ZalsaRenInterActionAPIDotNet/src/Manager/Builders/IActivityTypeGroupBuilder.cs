/*
 * Ties ActivityTypeGroupData to ActivityTypeGroup through IBuilder and adds no members of its own.
 */
using ZalsaRen.InterAction.API.DotNet.Domain.Activities;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal interface IActivityTypeGroupBuilder : IBuilder<ActivityTypeGroupData, ActivityTypeGroup>
    {
    }
}
