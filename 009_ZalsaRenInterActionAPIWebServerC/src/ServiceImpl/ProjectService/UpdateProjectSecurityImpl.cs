/*
 * Updates a project security entry. After validation, the stored entry is loaded by the id inside
 * the request's ProjectSecurity. The translator builds a model from the request data together with
 * that loaded entry. The outer Id parameter is then checked against the model's id, and the
 * director saves the model. The response carries no data.
 */
using Interface.Foundation.Common;

using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService
{
    public class UpdateProjectSecurityImpl : BaseServiceImpl,
        IServiceMethodTokenAndRequestImpl<UpdateProjectSecurityImpl.Parameters, UpdateProjectSecurityResponse>
    {
        public UpdateProjectSecurityResponse Execute(string token, Parameters request)
        {
            Initialize(token, request.RequestId);
            var validator = new UpdateProjectSecurityTranslateValidator();
            validator.Validate(request);

            // VA-415 Retrieve the model through a service call.
            var result = RequestContext.Directors.ProjectSecurityDirector.GetProjectSecurityById(
                DomainId.Parse(request.ProjectSecurity.Id));
            var translator = new ProjectSecurityTranslator();
            // The translator receives both the transport data and the entry already loaded by the
            // director, so the model is built with the stored entry available rather than from the
            // request alone.
            var projectSecurityModel = translator.TranslateToModel(request.ProjectSecurity, result);

            // The check uses the id of the translated model, so the outer Id is compared with the
            // result of translation rather than directly with request.ProjectSecurity.Id.
            CheckIdParameterIsConsistentWithObject(request.Id, projectSecurityModel.Id, "Id", "ProjectSecurity");
            RequestContext.Directors.ProjectSecurityDirector.UpdateProjectSecurity(projectSecurityModel);

            return new UpdateProjectSecurityResponse();
        }

        public class Parameters : BaseRequest
        {
            /// <summary>
            /// Security that contains all changes to save.
            /// </summary>
            public ProjectSecurityData ProjectSecurity { get; set; }

            /// <summary>
            /// Identifier of the project security being saved. Must be same as in project data if specified.
            /// </summary>
            public string Id { get; set; }

        }
    }
}
