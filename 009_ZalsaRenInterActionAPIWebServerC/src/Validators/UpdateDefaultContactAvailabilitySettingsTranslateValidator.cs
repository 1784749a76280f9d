/*
 * Checks a request that sets default contact availability for a contact collection. The collection
 * search criteria go through their own validator first. Then the settings object must be present,
 * and its availability indicator must be a valid required enum value.
 */
using CoreException = ZalsaRen.InterAction.API.Core.Exceptions;
using CoreValidator = ZalsaRen.InterAction.API.Core.Validators;
using CrmService = ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.UpdateUCLDefaultContactAvailabilitySettingsImpl;
using Foundation = Interface.Foundation.Common;
using TransportCommonEnumeration = ZalsaRen.InterAction.API.Common.Enumeration;
using TransportObject = ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
   public class UpdateDefaultContactAvailabilitySettingsTranslateValidator : BaseTranslateValidator
   {
      #region Validators

      public void Validate(CrmService.Parameters parameters)
      {
         // A fresh criteria validator is created on each call, and its errors are raised before
         // the settings are looked at.
         ContactCollectionSearchCriteriaTranslateValidator contributorContactValidator = new ContactCollectionSearchCriteriaTranslateValidator();
         contributorContactValidator.Validate(parameters.UserContactCollectionSearchCriteriaData);

			var availabilitySettings = parameters.DefaultContactAvailSettingsData;

         if (availabilitySettings == null)
         {
            CoreException.MissingArgumentException.Throw("DefaultContactAvailabilitySettingsData");
         }

         TransportCommonEnumeration.DefaultContactAvailabilityForContactCollection indicator;
         bool isSearchUpdate;

         // The reported argument name uses the DefaultContactAvailSettingsData prefix, matching
         // the request property.
         ValidateEnumeratedTypeArgument(
            availabilitySettings.DefaultContactAvailabilityIndicator,
            "DefaultContactAvailSettingsData.DefaultContactAvailabilityIndicator",
            CoreValidator.RequiredIndicator.Required,
            out indicator,
            out isSearchUpdate);
      }

      #endregion
   }
}
