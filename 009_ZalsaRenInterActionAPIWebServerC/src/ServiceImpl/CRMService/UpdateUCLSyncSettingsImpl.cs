/*
 * Same flow as the availability-settings update, applied to synchronization settings. The request
 * is translate-validated, and the collection search criteria and sync settings are merged into one
 * model. The model is rejected if its UpdateAction is None, then its criteria are validated
 * against the request context, and ContactCollectionDirector applies the update.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using Common = ZalsaRen.InterAction.API.Common;
using Core = ZalsaRen.InterAction.API.Core;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class UpdateUCLSyncSettingsImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<UpdateUCLSyncSettingsImpl.Parameters, UpdateSynchronizationSettingsResponse>
    {
        public class Parameters : BaseRequest
        {
            public UserContactCollectionSearchCriteriaData UserContactCollectionSearchCriteriaData { get; set; }

            public SynchronizationSettingsData SyncSettingsData { get; set; }
        }

        public UpdateSynchronizationSettingsResponse Execute(string token, Parameters request)
        {
            var response = new UpdateSynchronizationSettingsResponse();

            this.Initialize(token, request.RequestId);

            var translateValidator = new
                UpdateSynchronizationSettingsTranslateValidator();
            translateValidator.Validate(request);

            var translator = new CollectionSynchronizationSettingsDataTranslator();
            var modelTranslator = translator.TranslateToModel(request.UserContactCollectionSearchCriteriaData, request.SyncSettingsData);

            // The do-nothing case here reports MissingSynchronizationSettingAction instead of the
            // availability update's code. The check still comes before criteria validation and the
            // director.
            if (modelTranslator.UpdateAction == UpdateActionIndicator.None)
            {
                throw new SimpleErrorCodeException(Common.ErrorCode.MissingSynchronizationSettingAction);
            }

            // Criteria validation works on the translated model, so it sees the values the
            // translator produced.
            var validator = new ContactCollectionSearchCriteriaValidator(this.RequestContext);
            validator.Validate(modelTranslator);

            ContactCollectionDirector director = this.RequestContext.Directors.ContactCollectionDirector;
            director.UpdateSynchronizationSettings(modelTranslator);

            // The response gets NoError only if nothing above threw.
            response.ErrorCode = Common.ErrorCode.NoError;
            return response;
        }

    }

}
