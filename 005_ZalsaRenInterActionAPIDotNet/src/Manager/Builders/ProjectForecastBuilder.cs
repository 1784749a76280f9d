using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Defines members of the ProjectForecastBuilder class.
    /// </summary>
    #region class: ProjectForecastBuilder<ProjectForecastType, ProjectForecastStageType>

    /// <summary>
    /// A class that builds project forecast objects.
    /// </summary>
    internal abstract class ProjectForecastBuilder<ProjectForecastType, ProjectForecastStageType> : Builder
        where ProjectForecastType : ProjectForecast<ProjectForecastStageType>, new()
        where ProjectForecastStageType : ProjectForecastStage, new()
    {
        #region protected ProjectForecastType CreateProjectForecast()

        /// <summary>
        /// Creates the correct type of project forecast to be built.
        /// </summary>
        protected ProjectForecastType CreateProjectForecast()
        {
            // The new() constraint lets each derived builder get its own forecast type; the stage
            // list starts empty so stages can be added without a null check.
            ProjectForecastType forecast = new ProjectForecastType();
            forecast.ForecastStages = new List<ProjectForecastStageType>();
            return forecast;
        }

        #endregion

        #region public ProjectForecastType BuildForecast(RawProjectForecast forecastData)

        /// <summary>
        /// Converts a RawProjectForecast to the specified type of forecast.
        /// </summary>
        /// <param name="forecastData">The RawProjectForecast to convert to a stacked forecast.</param>
        public ProjectForecastType BuildForecast(RawProjectForecast forecastData)
        {
            ProjectForecastType forecast = CreateProjectForecast();

            // Null raw stages are skipped, so the result can have fewer stages than the input but
            // keeps their order. A null ProjectForecastStages list would throw here.
            foreach (RawProjectForecastStage rawStageData in forecastData.ProjectForecastStages)
            {
                if (rawStageData != null)
                {
                    ProjectForecastStageType stageData = BuildForecastStage(rawStageData);
                    // Because of the new() constraint the stage type is a class, so default is
                    // null; BuildForecastStage never returns null, so this check never filters
                    // anything out.
                    if (stageData != default(ProjectForecastStageType))
                    {
                        forecast.ForecastStages.Add(stageData);
                    }
                }
            }

            return forecast;
        }

        #endregion

        #region private ProjectForecastStage BuildForecastStage(RawProjectForecastStage stageData)

        /// <summary>
        /// Converts a RawProjectForecastStage to a ProjectForecastStage.
        /// </summary>
        /// <param name="stageData">The RawProjectForecastStage to convert to a ProjectForecastStage.</param>
        private ProjectForecastStageType BuildForecastStage(RawProjectForecastStage stageData)
        {
            // Copies each field one to one and applies no computation or validation, so totals and
            // counts come through exactly as the raw stage holds them.
            ProjectForecastStageType forecastStage = new ProjectForecastStageType();

            forecastStage.DisplayOrder = stageData.DisplayOrder;
            forecastStage.IsOnHoldStage = stageData.IsOnHoldStage;
            forecastStage.IsUnknownOutcome = stageData.IsUnknownOutcome;
            forecastStage.NumberOfRestrictedProjects = stageData.NumberOfRestrictedProjects;
            forecastStage.StageId = stageData.StageId;
            forecastStage.StageName = stageData.StageName;
            forecastStage.TotalFees = stageData.TotalFees;
            forecastStage.UnitOfMeasure = stageData.UnitOfMeasure;
            forecastStage.NumberOfProjects = stageData.NumberOfProjects;

            return forecastStage;
        }

        #endregion
    }

    #endregion
}
