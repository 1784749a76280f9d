using System.Collections.Generic;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{
    /// <summary>
    ///     The translator for <see cref="AdditionalFieldListConstraintData"/> instances.
    /// </summary>
    public class AdditionalFieldListConstraintDataTranslator
    {
        /// <summary>
        ///     Translates the specified data instance into its model equivalent.
        /// </summary>
        /// <param name="data">The data instance to translate.</param>
        /// <returns>The model instance.</returns>
        public AdditionalFieldListConstraintModel TranslateToModel(AdditionalFieldListConstraintData data)
        {
            var result = new AdditionalFieldListConstraintModel();
            // The list is always created, so the model gets an empty list rather than null when no
            // items are sent.
            result.ListItems = new List<AdditionalFieldListItemModel>();
            if (data.ListItems != null)
            {
                var translator = new AdditionalFieldListItemDataTranslator();
                foreach (var item in data.ListItems)
                {
                    var converted = translator.TranslateToModel(item);
                    result.ListItems.Add(converted);
                }
            }
            // DefaultValueId is parsed only when present.
            if (!string.IsNullOrEmpty(data.DefaultValueId))
            {
                result.DefaultValueId = DomainId.Parse(data.DefaultValueId);
            }
            return result;
        }

        /// <summary>
        ///     Translates the specified model instance into its data equivalent.
        /// </summary>
        /// <param name="model">The model instance to translate.</param>
        /// <returns>The data instance.</returns>
        public AdditionalFieldListConstraintData TranslateToTransport(AdditionalFieldListConstraintModel model)
        {
            var result = new AdditionalFieldListConstraintData();
            // An empty list is always sent out, even when the model has null items.
            result.ListItems = new List<AdditionalFieldListItemData>();
            if (model.ListItems != null)
            {
                var translator = new AdditionalFieldListItemDataTranslator();
                foreach (var item in model.ListItems)
                {
                    var converted = translator.TranslateToTransport(item);
                    result.ListItems.Add(converted);
                }
            }
            // The default id is sent only when present.
            if (model.DefaultValueId != null)
            {
                result.DefaultValueId = model.DefaultValueId.ToString();
            }
            return result;
        }
    }
}
