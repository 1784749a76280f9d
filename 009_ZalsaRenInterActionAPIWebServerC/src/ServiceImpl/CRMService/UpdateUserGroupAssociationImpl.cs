/*
 * Updates a user's group association through the user director. The request is checked, its
 * association data is translated into a model, and the director applies that model. The response
 * carries status code 200 only after the director call returns, because an exception from any
 * earlier step leaves the method before that assignment.
 */
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using ZalsaRen.InterAction.API.Core.Models;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class UpdateUserGroupAssociationImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<
        UpdateUserGroupAssociationImpl.Parameters, UpdateUserGroupAssociationResponse>
    {
        public class Parameters : BaseRequest
        {
            public UserGroupAssociationData AssociationData { get; set; }
        }

        public UpdateUserGroupAssociationResponse Execute(string token, Parameters request)
        {
            UpdateUserGroupAssociationResponse response =
                new UpdateUserGroupAssociationResponse();
            Initialize(token, request.RequestId);

            UpdateUserGroupAssociationTranslateValidator translateValidator = new UpdateUserGroupAssociationTranslateValidator();
            translateValidator.Validate(request);

            UserDirector userDirector = RequestContext.Directors.UserDirector;

            // The translator receives AssociationData only after the validator has run on the
            // whole request.
            var updateGroupAssociationModel = new UpdateUserGroupAssociationTranslator().TranslateToModel(request.AssociationData);
            userDirector.UpdateUserGroupAssociation(updateGroupAssociationModel);

            response.HttpStatusCode = 200;

            return response;
        }
    }
}
