/*
 * Updates one project member. The request is validated and the transport member is translated into
 * a model for an update action. The optional ContactId and ProjectId parameters are then checked
 * against the ids inside that model, and the project member director saves it. The response
 * carries no data.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService
{
    public class UpdateProjectMemberImpl : BaseServiceImpl,
      IServiceMethodTokenAndRequestImpl<UpdateProjectMemberImpl.Parameters, UpdateProjectMemberResponse>

    {
        public UpdateProjectMemberResponse Execute(string token, Parameters request)
        {
            Initialize(token, request.RequestId);

            UpdateProjectMemberTranslateValidator validator = new UpdateProjectMemberTranslateValidator();
            validator.Validate(request);

            // Translation uses ActionType.Update. The consistency checks below read the contact id
            // and the project id from this translated model, not from the raw transport.
            ProjectMemberModel projectMember = ServerObjectTranslator.Translate(request.ProjectMemberToUpdate, ActionType.Update);

            // The base class check receives both the parameter name and the object name, which
            // label any mismatch it reports.
            CheckIdParameterIsConsistentWithObject(request.ContactId, projectMember.Contact.Id, "ContactId", "ProjectMember");
            CheckIdParameterIsConsistentWithObject(request.ProjectId, projectMember.ProjectId, "ProjectId", "ProjectMember");

            var projectMemberDirector = RequestContext.Directors.ProjectMemberDirector;
            // The director is called only after both id checks, so it receives only a model whose
            // ids have passed them.
            projectMemberDirector.UpdateProjectMember(projectMember);

            UpdateProjectMemberResponse response = new UpdateProjectMemberResponse();
            return response;
        }

        public class Parameters : BaseRequest
        {
            public ProjectMemberData ProjectMemberToUpdate { get; set; }

            /// <summary>
            /// Optional. Should be equal to the value in the transport if it was set.
            /// </summary>
            public string ContactId { get; set; }

            /// <summary>
            /// Optional. Should be equal to the value in the transport if it was set.
            /// </summary>
            public string ProjectId { get; set; }
        }
    }
}
