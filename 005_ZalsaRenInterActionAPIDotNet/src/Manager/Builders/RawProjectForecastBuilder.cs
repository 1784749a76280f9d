using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Defines members of the RawProjectForecastBuilder class.
    /// </summary>
    #region class: RawProjectForecastBuilder

    /// <summary>
    /// A class that builds raw project forecast objects.
    /// </summary>
    internal class RawProjectForecastBuilder : Builder
    {
        #region public RawProjectForecast BuildForecast(ProjectForecastData forecastData)

        /// <summary>
        /// Converts a ProjectForecastData to a RawProjectForecast.
        /// </summary>
        /// <param name="forecastData">The ProjectForecastData to convert to a raw forecast.</param>
        public RawProjectForecast BuildForecast(Transport.Objects.ProjectForecastData forecastData)
        {
            // The stage list is always created, so a forecast with no stages still has an empty
            // list.
            RawProjectForecast forecast = new RawProjectForecast();
            forecast.ProjectForecastStages = new List<RawProjectForecastStage>();

            // Null stages are skipped and the rest keep their order; a null ProjectForecastStages
            // list would throw.
            foreach (Transport.Objects.ProjectForecastStageData stageData in forecastData.ProjectForecastStages)
            {
                if (stageData != null)
                {
                    RawProjectForecastStage forecastStage = BuildForecastStage(stageData);
                    // BuildForecastStage always returns a new object, so this check keeps nothing
                    // out.
                    if (forecastStage != null)
                    {
                        forecast.ProjectForecastStages.Add(forecastStage);
                    }
                }
            }

            return forecast;
        }

        #endregion

        #region private RawProjectForecastStage BuildForecastStage(ProjectForecastStageData stageData)

        /// <summary>
        /// Converts a ProjectForecastStageData to a RawProjectForecastStage.
        /// </summary>
        /// <param name="stageData">The ProjectForecastStageData to convert to a RawProjectForecastStage.</param>
        private RawProjectForecastStage BuildForecastStage(Transport.Objects.ProjectForecastStageData stageData)
        {
            // A plain field-by-field copy: the transport values reach the raw stage unchanged.
            RawProjectForecastStage forecastStage = new RawProjectForecastStage
            {
                DisplayOrder = stageData.DisplayOrder,
                IsOnHoldStage = stageData.IsOnHoldStage,
                IsUnknownOutcome = stageData.IsUnknownOutcome,
                NumberOfRestrictedProjects = stageData.NumberOfRestrictedProjects,
                StageId = stageData.StageId,
                StageName = stageData.StageName,
                TotalFees = stageData.TotalFees,
                UnitOfMeasure = stageData.UnitOfMeasure,
                NumberOfProjects = stageData.NumberOfProjects
            };
            return forecastStage;
        }

        #endregion
    }

    #endregion
}
