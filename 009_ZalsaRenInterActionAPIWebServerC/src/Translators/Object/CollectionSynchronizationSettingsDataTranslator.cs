/*
 * Builds the core request model for a contact collection's synchronization settings from the
 * identifying search criteria and two requested settings. One setting covers PIM synchronization
 * and the other covers user-to-firm contact synchronization, which the model holds as
 * C2LSynchronizationSetting. A blank setting defaults to DoNotSynchronizeInformation. The update
 * action is derived last from both settings together, so it has to follow their assignment.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Requests;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{
    /// <summary>
    /// Translator for CollectionSynchronizationSettingsData, used in requests.
    /// </summary>
    public class CollectionSynchronizationSettingsDataTranslator
    {
        /// <summary>
        /// Translates the passed in data to model.
        /// </summary>
        /// <param name="searchCriteriaData">The search criteria data.</param>
        /// <param name="syncSettingsData">The sync settings data.</param>
        /// <returns>The CollectionSynchronizationSettingsDataModel.</returns>
        public CollectionSynchronizationSettingsDataModel TranslateToModel(UserContactCollectionSearchCriteriaData searchCriteriaData, SynchronizationSettingsData syncSettingsData)
        {
            var model = new CollectionSynchronizationSettingsDataModel();

            // Blank or whitespace UserId leaves the model's UserId null; anything else is parsed.
            if (!string.IsNullOrWhiteSpace(searchCriteriaData.UserId))
                model.UserId = DomainId.Parse(searchCriteriaData.UserId);
            else
                model.UserId = null;

            // CollectionId uses the same blank-to-null rule.
            if (!string.IsNullOrWhiteSpace(searchCriteriaData.CollectionId))
                model.CollectionId = DomainId.Parse(searchCriteriaData.CollectionId);
            else
                model.CollectionId = null;

            // A non-blank account name is stored trimmed.
            if (!string.IsNullOrWhiteSpace(searchCriteriaData.UserAccountName))
                model.UserAccountName = searchCriteriaData.UserAccountName.Trim();

            // A blank PIM setting falls back to DoNotSynchronizeInformation rather than staying
            // unset.
            if (string.IsNullOrWhiteSpace(syncSettingsData.PIMSynchronizationSetting))
                model.PIMSynchronizationSetting = ContactCollectionSynchronizationSettings.DoNotSynchronizeInformation;
            else
                model.PIMSynchronizationSetting = ExtensibleEnum<ContactCollectionSynchronizationSettings>.Parse(syncSettingsData.PIMSynchronizationSetting);

            // The transport's user-to-firm setting is stored as C2LSynchronizationSetting, with
            // the same blank default.
            if (string.IsNullOrWhiteSpace(syncSettingsData.UserToFirmContactSynchronizationSetting))
                model.C2LSynchronizationSetting = ContactCollectionSynchronizationSettings.DoNotSynchronizeInformation;
            else
                model.C2LSynchronizationSetting = ExtensibleEnum<ContactCollectionSynchronizationSettings>.Parse(syncSettingsData.UserToFirmContactSynchronizationSetting);

            // Remove is chosen only when both settings are DoNotSynchronizeInformation; for
            // example, both blank gives Remove, while a blank PIM setting with any other C2L value
            // gives Update.
            model.UpdateAction = model.PIMSynchronizationSetting == ContactCollectionSynchronizationSettings.DoNotSynchronizeInformation && model.C2LSynchronizationSetting == ContactCollectionSynchronizationSettings.DoNotSynchronizeInformation 
                ? UpdateActionIndicator.Remove : UpdateActionIndicator.Update;

            return model;
        }
    }
}
