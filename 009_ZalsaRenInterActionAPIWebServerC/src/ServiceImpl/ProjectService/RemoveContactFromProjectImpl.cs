/*
 * Removes a contact from a project. The request is validated, and its project and contact id
 * strings are parsed into DomainIds. The project member director then performs the removal, and
 * its boolean outcome becomes the response's IsSuccessful flag.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService
{
    public class RemoveContactFromProjectImpl : BaseServiceImpl,
    IServiceMethodTokenAndRequestImpl<RemoveContactFromProjectImpl.Request, RemoveContactFromProjectResponse>
    {
        public RemoveContactFromProjectResponse Execute(string token, Request request)
        {
            RemoveContactFromProjectResponse response = new RemoveContactFromProjectResponse();
            Initialize(token, request.RequestId);

            RemoveContactFromProjectTranslateValidator validator = new RemoveContactFromProjectTranslateValidator();
            validator.Validate(request);

            // The ids are parsed only after the validator has run. Archive is passed through
            // unchanged to the director along with the two ids.
            response.IsSuccessful = RequestContext.Directors.ProjectMemberDirector.RemoveContactFromProject(
              Interface.Foundation.Common.DomainId.Parse(request.ProjectId),
              Interface.Foundation.Common.DomainId.Parse(request.ContactId),
              request.Archive);

            return response;
        }

        public class Request : BaseRequest
        {
            public string ProjectId { get; set; }
            public string ContactId { get; set; }
            /// <summary>
            /// Passed unchanged as the third argument of the director's removal call.
            /// </summary>
            public bool Archive { get; set; }
        }
    }
}
