/*
 * Checks a request that changes synchronization settings for a contact collection. The collection
 * search criteria are validated first by their own validator. Then the settings object must be
 * present, and its two optional sync settings are parsed. The request is refused when both
 * settings are do-nothing, or when both parses set their second out flag.
 */
using CoreException = ZalsaRen.InterAction.API.Core.Exceptions;
using CoreValidator = ZalsaRen.InterAction.API.Core.Validators;
using CrmService = ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.UpdateUCLSyncSettingsImpl;
using Foundation = Interface.Foundation.Common;
using TransportCommonEnumeration = ZalsaRen.InterAction.API.Common.Enumeration;
using TransportObject = ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
   public class UpdateSynchronizationSettingsTranslateValidator : BaseTranslateValidator
   {
      #region Validators

      public void Validate(CrmService.Parameters parameters)
      {
         ContactCollectionSearchCriteriaTranslateValidator contributorContactValidator = new ContactCollectionSearchCriteriaTranslateValidator();
         contributorContactValidator.Validate(parameters.UserContactCollectionSearchCriteriaData);

         var syncSettings = parameters.SyncSettingsData;

         // Checked before the two enum reads, which go through the same object.
         if (syncSettings == null)
         {
            CoreException.MissingArgumentException.Throw("SynchronizationSettingsData");
         }

         TransportCommonEnumeration.ContactCollectionSynchronizationSettings pimSyncIndicator;
         bool isPIMSync;

         // Both settings are optional. Each parse yields the indicator and a flag, and both are
         // used in the final test.
         ValidateEnumeratedTypeArgument(
                        parameters.SyncSettingsData.PIMSynchronizationSetting,
                        "SyncSettingsData.PIMSynchronizationSetting",
                        CoreValidator.RequiredIndicator.Optional,
                        out pimSyncIndicator,
                        out isPIMSync);

         TransportCommonEnumeration.ContactCollectionSynchronizationSettings userToFirmContactSyncIndicator;
         bool isUserToFirmSync;

         ValidateEnumeratedTypeArgument(
                        parameters.SyncSettingsData.UserToFirmContactSynchronizationSetting,
                        "SyncSettingsData.UserToFirmContactSynchronizationSetting",
                        CoreValidator.RequiredIndicator.Optional,
                        out userToFirmContactSyncIndicator,
                        out isUserToFirmSync);

         // For example, PIM do-nothing with user-to-firm do-nothing fails, while PIM do-nothing
         // with another user-to-firm value passes unless both flags are true. The second half of
         // the test amounts to both flags being true.
         if ((pimSyncIndicator == TransportCommonEnumeration.ContactCollectionSynchronizationSettings.DoNothing && userToFirmContactSyncIndicator == TransportCommonEnumeration.ContactCollectionSynchronizationSettings.DoNothing) || (isPIMSync && isUserToFirmSync !=false))
         {
            throw new CoreException.SimpleErrorCodeException(Common.ErrorCode.MissingSynchronizationSettingAction);
         }
      }

      #endregion
   }
}
