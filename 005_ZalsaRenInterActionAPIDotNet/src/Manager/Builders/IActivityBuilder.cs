using Interface.Foundation.Common;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Activities;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Activity builder that also resolves the activity's projects and originators from lookups.
    /// </summary>
    internal interface IActivityBuilder : IBuilder<ActivityData, Activity>
    {
        Activity BuildDomainObject(ActivityData activityData, Dictionary<DomainId, Project> projects, Dictionary<DomainId, User> originators);
    }
}
