/*
 * Updates default contact availability settings for the user contact collections matched by search
 * criteria. The request goes through a translate validator, then one translator combines criteria
 * and settings into a single model whose UpdateAction says what to change. A model that would
 * change nothing is rejected; otherwise it is checked against the request context and handed to
 * ContactCollectionDirector.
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
    public class UpdateUCLDefaultContactAvailabilitySettingsImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<UpdateUCLDefaultContactAvailabilitySettingsImpl.Parameters, UpdateContactAvailabilitySettingsResponse>
    {
        public class Parameters : BaseRequest
        {
            public UserContactCollectionSearchCriteriaData UserContactCollectionSearchCriteriaData { get; set; }

            public DefaultContactAvailabilitySettingsData DefaultContactAvailSettingsData { get; set; }
        }

        public UpdateContactAvailabilitySettingsResponse Execute(string token, Parameters request)
        {
            var response = new UpdateContactAvailabilitySettingsResponse();

            this.Initialize(token, request.RequestId);

            var translateValidator = new UpdateDefaultContactAvailabilitySettingsTranslateValidator();
            translateValidator.Validate(request);

            var translator = new CollectionDefaultContactAvailabilitySettingsDataTranslator();
            // Criteria and settings are merged into one model, and every later step works on that
            // model rather than on the raw request.
            var modelTranslator = translator.TranslateToModel(request.UserContactCollectionSearchCriteriaData, request.DefaultContactAvailSettingsData);

            // A None action means the request asks for no change, so it fails with
            // UpdateWithAllDoNothing before the criteria validator or the director runs.
            if (modelTranslator.UpdateAction == UpdateActionIndicator.None)
            {
                throw new SimpleErrorCodeException(Common.ErrorCode.UpdateWithAllDoNothing);
            }

            // This validator is built from the request context, so it can only run after
            // Initialize; it also runs after the do-nothing check.
            var validator = new ContactCollectionSearchCriteriaValidator(this.RequestContext);
            validator.Validate(modelTranslator);

            ContactCollectionDirector director = this.RequestContext.Directors.ContactCollectionDirector;
            director.UpdateDefaultContactAvaialabilitySettings(modelTranslator);

            // NoError is set only if no step above threw.
            response.ErrorCode = Common.ErrorCode.NoError;
            return response;
        }
    }
}
