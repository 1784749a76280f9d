/*
 * Builds the core request model for a contact collection's server-group settings from the
 * identifying search criteria and the requested group setting and name. The model starts as an
 * update. A blank group setting switches it to a removal and substitutes
 * UseFirmDefaultServerGroup, so the model always carries a setting. The group name is normalised
 * separately and copied in every case, including removals.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Requests;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{
    /// <summary>
    /// Translator for CollectionServerGroupSettings, used in requests.
    /// </summary>
    public class CollectionServerGroupSettingsDataTranslator
    {
        /// <summary>
        /// Translates the passed in data to model.
        /// </summary>
        /// <param name="searchCriteriaData">The search criteria data.</param>
        /// <param name="serverGroupSettingsData">The server group settings data.</param>
        /// <returns>The CollectionServerGroupSettingsDataModel.</returns>
        public CollectionServerGroupSettingsDataModel TranslateToModel(UserContactCollectionSearchCriteriaData searchCriteriaData, ServerGroupSettingsData serverGroupSettingsData)
        {
            // Update is the starting action; only a blank ServerGroupSetting below changes it.
            var model = new CollectionServerGroupSettingsDataModel
            {
                UpdateAction = UpdateActionIndicator.Update
            };

            // UserId is parsed only when non-blank, and blank input leaves it null.
            if (!string.IsNullOrWhiteSpace(searchCriteriaData.UserId))
                model.UserId = DomainId.Parse(searchCriteriaData.UserId);
            else
                model.UserId = null;

            // CollectionId is handled the same way as UserId.
            if (!string.IsNullOrWhiteSpace(searchCriteriaData.CollectionId))
                model.CollectionId = DomainId.Parse(searchCriteriaData.CollectionId);
            else
                model.CollectionId = null;

            // The account name is trimmed when present and otherwise left at its default.
            if (!string.IsNullOrWhiteSpace(searchCriteriaData.UserAccountName))
                model.UserAccountName = searchCriteriaData.UserAccountName.Trim();

            // For example, a ServerGroupSetting of "" produces UseFirmDefaultServerGroup with
            // UpdateAction Remove.
            if (string.IsNullOrWhiteSpace(serverGroupSettingsData.ServerGroupSetting))
            {
                model.ServerGroupSettings = ContactCollectionServerGroupSettings.UseFirmDefaultServerGroup;
                model.UpdateAction = UpdateActionIndicator.Remove;
            }
            else
            {
                // Any non-blank setting is parsed into the extensible enum, and the action stays
                // Update.
                model.ServerGroupSettings = ExtensibleEnum<ContactCollectionServerGroupSettings>.Parse(serverGroupSettingsData.ServerGroupSetting);
            }

            // A blank group name becomes string.Empty, so the model never holds null or whitespace
            // here; a non-blank name is kept untrimmed.
            if (string.IsNullOrWhiteSpace(serverGroupSettingsData.ServerGroupName))
                model.ServerGroupName = string.Empty;
            else
                model.ServerGroupName = serverGroupSettingsData.ServerGroupName;

            return model;
        }
    }
}
