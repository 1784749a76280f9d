using Interface.Foundation.Common;

using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{
    /// <summary>
    /// Translates Additional Field List Item's data into model and vice versa.
    /// </summary>
    public class AdditionalFieldListItemDataTranslator
    {
        /// <summary>
        /// Translate the transport data to a corresponding object in model
        /// </summary>
        /// <param name="data">Source</param>
        /// <returns>Destination</returns>
        public AdditionalFieldListItemModel TranslateToModel(AdditionalFieldListItemData data)
        {
            // Translates picklist entries between their model and transport forms.
            AdditionalFieldListItemModel model = new AdditionalFieldListItemModel();

            //// Id => Id
            if (!string.IsNullOrEmpty(data.Id))
            {
                // Both identifiers are optional when coming in, so new entries may arrive without
                // an id.
                model.Id = DomainId.Parse(data.Id);
            }

            //// AdditionalFieldDefinitionId => AdditionalFieldDefinitionId
            if (!string.IsNullOrEmpty(data.AdditionalFieldDefinitionId))
            {
                model.AdditionalFieldDefinitionId = DomainId.Parse(data.AdditionalFieldDefinitionId);
            }

            //// Name => Name
            model.Name = data.Name;

            //// ExternalSystemName => ExternalSystemName
            model.ExternalSystemName = data.ExternalSystemName;

            //// IsActive => IsActive
            model.IsActive = data.IsActive;

            //// IsSearchable => IsSearchable
            model.IsSearchable = data.IsSearchable;

            //// UpdateAction => UpdateAction
            if (!string.IsNullOrEmpty(data.UpdateAction))
            {
                // An empty UpdateAction keeps the model default and is not forced to None.
                model.UpdateAction = ExtensibleEnum<UpdateActionIndicator>.Parse(data.UpdateAction);
            }

            return model;
        }

        /// <summary>
        /// Translate the model to a corresponding object in transport
        /// </summary>
        /// <param name="model">Source</param>
        /// <returns>Destination</returns>
        public AdditionalFieldListItemData TranslateToTransport(AdditionalFieldListItemModel model)
        {
            // Every identifier and UpdateAction is converted without a null check, so the model
            // must have all of them set before it is sent out.
            return new AdditionalFieldListItemData
            {
                //// Id => Id
                Id = model.Id.ToString(),

                //// AdditionalFieldDefinitionId => AdditionalFieldDefinitionId
                AdditionalFieldDefinitionId = model.AdditionalFieldDefinitionId.ToString(),

                //// Name => Name
                Name = model.Name,

                //// ExternalSystemName => ExternalSystemName
                ExternalSystemName = model.ExternalSystemName,

                //// IsActive => IsActive
                IsActive = model.IsActive,

                //// IsSearchable => IsSearchable
                IsSearchable = model.IsSearchable,

                //// UpdateAction => UpdateAction
                UpdateAction = model.UpdateAction.ToString()
            };
        }
    }
  }
