/*
 * Plain data holders for a project forecast: a list of stages, each with project counts, total
 * fees with a unit, display order and outcome flags.
 */
using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Projects
{
    internal class RawProjectForecast
    {
        /// <summary>
        /// Never initialised here, so it stays null until assigned.
        /// </summary>
        public List<RawProjectForecastStage> ProjectForecastStages { get; set; }
    }

    internal class RawProjectForecastStage
    {
        public bool IsOnHoldStage { get; set; }
        public bool IsUnknownOutcome { get; set; }
        public string StageId { get; set; }
        public double TotalFees { get; set; }
        public string UnitOfMeasure { get; set; }
        public int DisplayOrder { get; set; }
        public int NumberOfRestrictedProjects { get; set; }
        public string StageName { get; set; }
        public int NumberOfProjects { get; set; }

    }
}
