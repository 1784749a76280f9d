using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Validators;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.UpdateUCLServerGroupSettingsImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    /// <summary>
    /// Validates client requests to update the server group settings of a contact collection.
    /// </summary>
    public class UpdateServerGroupSettingsTranslateValidator : BaseTranslateValidator
    {
        /// <summary>
        /// Validates the client update server group settings request parameters before processing the service method.
        /// </summary>
        /// <param name="parameters">request parameters passed by the caller</param>
        public void Validate(Parameters parameters)
        {           
            var contactCollectionSearchCriteriaTranslateValidator = new ContactCollectionSearchCriteriaTranslateValidator();
            // The collection criteria are checked first, so an invalid collection fails before the
            // settings do.
            contactCollectionSearchCriteriaTranslateValidator.Validate(parameters.UserContactCollectionSearchCriteriaData);

            var serverGroupSettingsData = parameters.ServerGroupSettingsData;
            if (serverGroupSettingsData == null)
            {
                // Throw raises the exception, which protects the property read below.
                MissingArgumentException.Throw("ServerGroupSettingsData");
            }
            
            ContactCollectionServerGroupSettings sgSetting;
            bool isNullOrEmpty;
            // The parsed value is not used. The call exists to reject an unknown
            // ServerGroupSetting.
            this.ValidateEnumeratedTypeArgument(parameters.ServerGroupSettingsData.ServerGroupSetting,
                "ServerGroupSettingsData.ServerGroupSetting", RequiredIndicator.Required, out sgSetting, out isNullOrEmpty);
        }
    }
}
