namespace ZalsaRen.InterAction.API.DotNet.Domain.Projects
{
    /// <summary>
    /// Base class defining project forecast stage data. Application code cannot subclass this type - use
    /// the subclasses that are provided.
    /// </summary>
    public abstract class ProjectForecastStage
    {
        /// <summary>
        /// Indicates if it is on hold stage.
        /// </summary>
        public bool IsOnHoldStage { get; set; }

        /// <summary>
        /// Indicates if the outcome is not known.
        /// </summary>
        public bool IsUnknownOutcome { get; set; }

        /// <summary>
        /// Name of the stage.
        /// </summary>
        public string StageName { get; set; }

        /// <summary>
        /// Id of the stage.
        /// </summary>
        public string StageId { get; set; }

        /// <summary>
        /// Total fees.
        /// </summary>
        public double TotalFees { get; set; }

        /// <summary>
        /// Unit of measure.
        /// </summary>
        public string UnitOfMeasure { get; set; }

        /// <summary>
        /// Display order.
        /// </summary>
        public int DisplayOrder { get; set; }

        /// <summary>
        /// Number of restricted projects.
        /// </summary>
        public int NumberOfRestrictedProjects { get; set; }

        /// <summary>
        /// Number of projects.
        /// </summary>
        public int NumberOfProjects { get; set; }
    }

    /// <summary>
    /// Specialized type of Opportunity Forecast data type which extends 'ProjectForecast' type.
    /// </summary>
    public class OpportunityForecastStage : ProjectForecastStage
    {
    }
}
