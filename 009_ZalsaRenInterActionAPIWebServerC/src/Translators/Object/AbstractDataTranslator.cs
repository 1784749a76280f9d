using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{
    /// <summary>
    /// Base class for translators between Core Models and Transport Models.
    /// </summary>
    public class AbstractDataTranslator
    {
        /// <summary>
        /// Translates a list of models to a list of transport entities.
        /// </summary>
        /// <param name="modelList">The model list.</param>
        /// <returns>The list of transport entities.</returns>
        public List<Data> TranslateToTransportList<Model, Data>(IList<Model> modelList)
        {
            // The list is sized to the input count up front; a null model list throws here.
            var dataList = new List<Data>(modelList.Count);
            // The cast works only when the derived class implements IModelToDataTranslator for
            // these exact Model and Data types; otherwise translator is null and the first item
            // throws.
            var translator = this as IModelToDataTranslator<Model, Data>;
            // Output order matches input order, and an empty input gives an empty list.
            foreach (var model in modelList)
            {
                var data = translator.TranslateToTransport(model);
                dataList.Add(data);
            }
            return dataList;
        }
    }
}
