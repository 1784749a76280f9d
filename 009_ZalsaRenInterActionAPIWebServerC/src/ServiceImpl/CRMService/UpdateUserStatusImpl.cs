/*
 * Changes a user account's status through the user director, after checking the request and
 * translating its UserStatusOptions into a model.
 */
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using ZalsaRen.InterAction.API.Core.Models;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class UpdateUserStatusImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<
        UpdateUserStatusImpl.Parameters, UpdateUserStatusResponse>
    {
        public class Parameters : BaseRequest
        {
            public UserAccountStatusData UserStatusOptions { get; set; }
        }

        public UpdateUserStatusResponse Execute(string token, Parameters request)
        {
            UpdateUserStatusResponse response =
                new UpdateUserStatusResponse();
            Initialize(token, request.RequestId);

            UpdateUserStatusTranslateValidator translateValidator = new UpdateUserStatusTranslateValidator();
            translateValidator.Validate(request);

            UserDirector userDirector = RequestContext.Directors.UserDirector;

            // Translation follows validation, so the translator only sees options from a request
            // the validator has already processed.
            var updateUserAccountModel= new UpdateUserStatusTranslator().TranslateToModel(request.UserStatusOptions);
            userDirector.UpdateUserStatus(updateUserAccountModel);

            // A 200 status is set only once UpdateUserStatus returns without throwing; the
            // response carries no other data.
            response.HttpStatusCode = 200;

            return response;
        }
    }
}
