using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Projects
{
    /// <summary>
    /// Base class defining project forecast data. Application code cannot subclass this type - use
    /// the subclasses that are provided.
    /// </summary>
    public abstract class ProjectForecast<T> where T : ProjectForecastStage
    {
        /// <summary>
        /// Project Forecast stages
        /// </summary>
        public virtual List<T> ForecastStages { get; set; }
    }


    /// <summary>
    /// Specialized type of Project Forecast data type which extends 'ProjectForecast&lt;T&gt;' type.
    /// </summary>
    public class OpportunityForecast : ProjectForecast<OpportunityForecastStage>
    {
    }
}
