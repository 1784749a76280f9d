using Interface.Foundation.Common;

using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{
    /// <summary>
    /// Adds only the project identifier to the shared custom-field mapping.
    /// </summary>
    public class ProjectAdditionalFieldDataTranslator : AdditionalFieldDataTranslator
    {
        /// <summary>
        /// Translate the transport data to a corresponding object in model
        /// </summary>
        /// <param name="data">Source</param>
        /// <returns>Destination</returns>
        public ProjectAdditionalFieldModel TranslateToModel(ProjectAdditionalFieldData data)
        {
            ProjectAdditionalFieldModel model = new ProjectAdditionalFieldModel();

            // The base class sets DefinitionId and Values; only ProjectId is handled here.
            PopulateModel(data, model);

            //// ProjectId => ProjectId
            if (!string.IsNullOrEmpty(data.ProjectId))
            {
                model.ProjectId = DomainId.Parse(data.ProjectId);
            }

            return model;
        }

        /// <summary>
        /// Translate the model to a corresponding object in transport
        /// </summary>
        /// <param name="model">Source</param>
        /// <returns>Destination</returns>
        public ProjectAdditionalFieldData TranslateToTransport(ProjectAdditionalFieldModel model)
        {
            ProjectAdditionalFieldData data = new ProjectAdditionalFieldData();

            PopulateTransport(model, data);

            //// ProjectId => ProjectId
            if (model.ProjectId != null)
            {
                // A null ProjectId leaves the transport field unset, matching how the base class
                // treats absent identifiers.
                data.ProjectId = model.ProjectId.ToString();
            }

            return data;
        }
    }
}
