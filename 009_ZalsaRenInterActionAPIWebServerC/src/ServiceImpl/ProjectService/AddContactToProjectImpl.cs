/*
 * Adds a firm contact to a project with a set of role ids and a responsibility text. Execute
 * initializes with the token and request id, validates the whole request, parses both string ids
 * into DomainId values, and returns the director's boolean outcome in IsSuccessful.
 */
using System.Collections.Generic;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService
{
    public class AddContactToProjectImpl : BaseServiceImpl, 
        IServiceMethodTokenAndRequestImpl<AddContactToProjectImpl.Parameters, AddContactToProjectResponse>
    {
        public AddContactToProjectResponse Execute(
            string token,
            AddContactToProjectImpl.Parameters request)
        {
            Initialize(token, request.RequestId);

            ProjectMemberDirector projectMemberDirector = RequestContext.Directors.ProjectMemberDirector;

            AddContactToProjectResponse response = new AddContactToProjectResponse();


            AddContactToProjectTranslateValidator validator = new AddContactToProjectTranslateValidator();

            // Keep this order: validation runs before the DomainId.Parse calls below, so ProjectId
            // and FirmContactId are parsed only after the validator has examined the request.
            validator.Validate(request);

            // Role ids arrive already typed as DomainId, while ProjectId and FirmContactId are
            // strings that are parsed here.
            response.IsSuccessful = projectMemberDirector.AddContactToProject(
                DomainId.Parse(request.ProjectId),
                DomainId.Parse(request.FirmContactId),
                request.RoleIds,
                request.Responsibility);

            return response;
        }

        public class Parameters : BaseRequest
        {
            public Parameters()
            {
            }

            public string ProjectId { get; set; }

            public string FirmContactId { get; set; }

            public List<DomainId> RoleIds { get; set; }

            public string Responsibility { get; set; }
        }

    }
}
