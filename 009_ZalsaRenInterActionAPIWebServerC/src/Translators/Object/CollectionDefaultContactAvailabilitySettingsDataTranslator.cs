/*
 * Builds the core request model for changing the default contact availability of a user's contact
 * collection. It takes identifying fields from the search criteria and the requested setting from
 * the settings data. A blank availability indicator turns the request into a removal. Any other
 * value is parsed into the extensible enum and marks the request as an update.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Requests;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{
    /// <summary>
    /// Translator for DefaultContactAvailabilitySettingsData, used in requests.
    /// </summary>
    public class CollectionDefaultContactAvailabilitySettingsDataTranslator
    {
        /// <summary>
        /// Translates the passed in data to model.
        /// </summary>
        /// <param name="searchCriteriaData">The search criteria data.</param>
        /// <param name="defContactAvailSettingsData">The definition contact availability settings data.</param>
        /// <returns>The CollectionDefaultContactAvailabilitySettingsDataModel.</returns>
        public CollectionDefaultContactAvailabilitySettingsDataModel TranslateToModel(UserContactCollectionSearchCriteriaData searchCriteriaData, DefaultContactAvailabilitySettingsData defContactAvailSettingsData)
        {
            var model = new CollectionDefaultContactAvailabilitySettingsDataModel();

            // Only non-blank text is parsed; an empty or whitespace-only UserId leaves the model's
            // UserId null.
            if (!string.IsNullOrWhiteSpace(searchCriteriaData.UserId))
                model.UserId = DomainId.Parse(searchCriteriaData.UserId);
            else
                model.UserId = null;

            // CollectionId follows the same rule: blank gives null, anything else is parsed as a
            // DomainId.
            if (!string.IsNullOrWhiteSpace(searchCriteriaData.CollectionId))
                model.CollectionId = DomainId.Parse(searchCriteriaData.CollectionId);
            else
                model.CollectionId = null;

            // The account name is trimmed, and a blank name leaves the property at its default.
            if (!string.IsNullOrWhiteSpace(searchCriteriaData.UserAccountName))
                model.UserAccountName = searchCriteriaData.UserAccountName.Trim();

            // For example, an indicator of "   " yields UpdateAction Remove and leaves
            // DefaultContactAvailabilitySetting unset.
            if (string.IsNullOrWhiteSpace(defContactAvailSettingsData.DefaultContactAvailabilityIndicator))
            {
                model.UpdateAction = UpdateActionIndicator.Remove;
            }
            else
            {
                // A non-blank indicator is parsed by name into the extensible enum before the
                // action is marked as an update.
                model.DefaultContactAvailabilitySetting = ExtensibleEnum<DefaultContactAvailabilityForContactCollection>.Parse(defContactAvailSettingsData.DefaultContactAvailabilityIndicator);
                model.UpdateAction = UpdateActionIndicator.Update;
            }
            
            return model;
        }
    }
}
