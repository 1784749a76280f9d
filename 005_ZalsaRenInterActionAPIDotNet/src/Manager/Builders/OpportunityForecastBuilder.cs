using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// A class that builds OpportunityForecast-related objects.
    /// </summary>
    #region class: OpportunityForecastBuilder

    internal class OpportunityForecastBuilder : ProjectForecastBuilder<OpportunityForecast, OpportunityForecastStage>
    {

    }
    #endregion
}
