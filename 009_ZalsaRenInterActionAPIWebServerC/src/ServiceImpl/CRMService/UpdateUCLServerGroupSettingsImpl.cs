/*
 * Applies server group settings to a user contact collection through the contact collection
 * director. Execute checks the request in two stages. First, the transport validator runs on the
 * raw request, and the translator merges the collection criteria and the settings into one model.
 * Second, that model must name an update action and pass ContactCollectionSearchCriteriaValidator
 * before the director is called. The response reports NoError once the director call returns.
 */
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Exceptions;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class UpdateUCLServerGroupSettingsImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<UpdateUCLServerGroupSettingsImpl.Parameters, UpdateServerGroupSettingsResponse>
    {
        public class Parameters : BaseRequest
        {
            public UserContactCollectionSearchCriteriaData UserContactCollectionSearchCriteriaData { get; set; }
            public ServerGroupSettingsData ServerGroupSettingsData { get; set; }
        }

       public UpdateServerGroupSettingsResponse Execute(string token, Parameters request)
        {
            UpdateServerGroupSettingsResponse response = new UpdateServerGroupSettingsResponse();
            Initialize(token, request.RequestId);

            UpdateServerGroupSettingsTranslateValidator translateValidator = new UpdateServerGroupSettingsTranslateValidator();
            translateValidator.Validate(request);
            var translator = new CollectionServerGroupSettingsDataTranslator();
            var translatedServerGroupSettingsModel = translator.TranslateToModel(request.UserContactCollectionSearchCriteriaData, request.ServerGroupSettingsData);

            // A model whose UpdateAction is None stops the request here with
            // MissingServerGroupSettingAction, before model validation or any update runs.
            if (translatedServerGroupSettingsModel.UpdateAction == UpdateActionIndicator.None)
            {
                throw new SimpleErrorCodeException(ErrorCode.MissingServerGroupSettingAction);
            }

            // This validator takes the request context, unlike the transport validator above, and
            // checks the translated model rather than the raw request.
            ContactCollectionSearchCriteriaValidator ucValidator = new ContactCollectionSearchCriteriaValidator(this.RequestContext);
            ucValidator.Validate(translatedServerGroupSettingsModel);

            ContactCollectionDirector contactCollectionDirector = RequestContext.Directors.ContactCollectionDirector;
            contactCollectionDirector.UpdateServerGroupSettings(translatedServerGroupSettingsModel);

            response.ErrorCode = ErrorCode.NoError;
            return response;
        }
    }
}
