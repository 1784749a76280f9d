namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{
    /// <summary>
    /// Defines a contract for translation of a single model into a single data object.
    /// </summary>
    /// <typeparam name="Model">The type for the model.</typeparam>
    /// <typeparam name="Data">The type for the data.</typeparam>
    public interface IModelToDataTranslator<Model, Data>
    {
        /// <summary>
        /// Translates the model to a data object.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>Returns a data object of type specified.</returns>
        Data TranslateToTransport(Model model);
    }
}
