/*
 * Updates a user's proxy association through the user director. It checks the request, translates
 * AssociationOptions into a model, hands that model to the director, and then sets status code
 * 200.
 */
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using ZalsaRen.InterAction.API.Core.Models;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class UpdateUserProxyAssociationImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<
        UpdateUserProxyAssociationImpl.Parameters, UpdateUserProxyAssociationResponse>
    {
        public class Parameters : BaseRequest
        {
            public UserProxyAssociationData AssociationOptions { get; set; }
        }

        public UpdateUserProxyAssociationResponse Execute(string token, Parameters request)
        {
            UpdateUserProxyAssociationResponse response =
                new UpdateUserProxyAssociationResponse();
            Initialize(token, request.RequestId);

            // The validator is given the whole request before AssociationOptions is translated.
            UpdateUserProxyyAssociationTranslateValidator translateValidator = new UpdateUserProxyyAssociationTranslateValidator();
            translateValidator.Validate(request);

            UserDirector userDirector = RequestContext.Directors.UserDirector;

            var updateProxyAssociationModel = new UpdateUserProxyAssociationTranslator().TranslateToModel(request.AssociationOptions);
            userDirector.UpdateUserProxyAssociation(updateProxyAssociationModel);

            // This status is reached only when no exception came from the validator, the
            // translator or the director.
            response.HttpStatusCode = 200;

            return response;
        }
    }
}
