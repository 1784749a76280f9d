/*
 * Converts a locale between its transport and core forms in both directions. A null input gives an
 * empty object rather than null. The Id is parsed or turned into text only when present, and Code
 * and Name are copied unchanged.
 */
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{ 
    /// <summary>
    /// Translator between Core Model LocaleModel and Transport Model   
    /// </summary>
    public class LocaleDataTranslator : AbstractDataTranslator, IModelToDataTranslator<LocaleModel, LocaleData>
    {
        /// <summary>
        /// Translates LocaleData to LocaleModel.
        /// </summary>
        /// <param name="localeData">The locale data.</param>
        /// <returns></returns>
        public LocaleModel TranslateToModel(LocaleData localeData)
        {
            var localeModel = new LocaleModel();
            // Null transport data yields an empty LocaleModel, so callers always receive an
            // object.
            if (localeData != null)
            {
                // An empty or null Id leaves the model's Id unset instead of being parsed.
                if (!string.IsNullOrEmpty(localeData.Id))
                {
                    localeModel.Id = DomainId.Parse(localeData.Id);
                }
                localeModel.Code = localeData.Code;
                localeModel.Name = localeData.Name;
            }
            return localeModel;
        }

        /// <summary>
        /// Translates LocaleModel to LocaleData.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns></returns>
        public LocaleData TranslateToTransport(LocaleModel model)
        {
            var localeData = new LocaleData();
            // A null model likewise produces an empty LocaleData.
            if (model != null)
            {
                // A missing Id stays null in the transport object rather than becoming text.
                if (model.Id != null)
                {
                    localeData.Id = model.Id.ToString();
                }
                localeData.Code = model.Code;
                localeData.Name = model.Name;
            }
            return localeData;
        }
    }
}
