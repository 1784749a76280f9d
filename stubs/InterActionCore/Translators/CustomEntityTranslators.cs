// Stands in for the core's custom entity translators (ZalsaRen.InterAction.API.Core.Translators): records
// between their 008 transport objects and models, and entity and field definitions to transport objects.
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Core.Translators
{
    public static partial class ServerObjectTranslator
    {
        public static List<CustomEntityFieldDefinitionData> Translate(List<CustomEntityFieldDefinitionModel> models) => MapList<CustomEntityFieldDefinitionData>(models);
    }

    public class CustomEntityTranslator
    {
        public CustomEntityTranslator()
        {
        }

        /// <summary>Translates against the definitions as they stand for this request.</summary>
        public CustomEntityTranslator(CoreRequest request)
        {
            request.Directors.CustomEntityDefinitionDirector.LoadCustomEntityDefinitions();
        }

        public CustomEntityModel TranslateToModel(CustomEntityData data)
        {
            return new CustomEntityModel
            {
                Id = string.IsNullOrEmpty(data.Id) ? null : DomainId.Parse(data.Id),
                CustomEntityIdentifier = data.CustomEntityIdentifier,
                Fields = (data.Fields ?? new List<CustomEntityFieldData>()).Select(f => new CustomEntityFieldModel { CustomEntityFieldIdentifier = f.CustomEntityFieldIdentifier, Value = f.Value }).ToList()
            };
        }

        public List<TData> TranslateToTransportList<TModel, TData>(IEnumerable<TModel> models) where TData : class
        {
            return ServerObjectTranslator.MapList<TData>(models);
        }
    }

    public class CustomEntityDefinitionTranslator
    {
        public CustomEntityDefinitionData TranslateToTransport(CustomEntityDefinitionModel model)
        {
            CustomEntityDefinitionData data = ServerObjectTranslator.Map<CustomEntityDefinitionData>(model);
            data.FieldIdentiferForIdField = model.DatabaseIdColumnName;
            data.FieldDefinitions = ServerObjectTranslator.Translate(model.FieldDefinitionsByFieldIdentifier.Values.ToList());
            return data;
        }
    }

    public class CustomEntityFieldDefinitionTranslator
    {
        public CustomEntityFieldDefinitionData TranslateToTransport(CustomEntityFieldDefinitionModel model) => ServerObjectTranslator.Map<CustomEntityFieldDefinitionData>(model);
    }
}
