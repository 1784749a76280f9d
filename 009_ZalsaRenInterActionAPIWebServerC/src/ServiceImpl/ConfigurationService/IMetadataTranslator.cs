namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ConfigurationService
{
    /// <summary>
    /// The interface for the Metadata Transalror Service.
    /// </summary>
    public interface IMetadataTranslator
    {
        /// <summary>
        /// Translates the value.
        /// </summary>
        void TranslateValue();
    }
}
