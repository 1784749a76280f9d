/*
 * Fetches a single project security entry by id. It returns that entry in the same list-shaped
 * response used by the project security search, so clients read one element from
 * ProjectSecurityList. The Id string must be present and must parse as a DomainId before the
 * director is asked for the entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Interface.Foundation.Common;

using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService
{
    public class GetProjectSecurityImpl : BaseServiceImpl,
      IServiceMethodTokenAndRequestImpl<GetProjectSecurityImpl.Parameters, FindProjectSecurityResponse>
    {
        public FindProjectSecurityResponse Execute(string token, Parameters request)
        {
            Initialize(token, request.RequestId);

            // A null Id is reported as a missing argument, while a non-null Id that
            // DomainId.TryParse rejects is reported as invalid.
            if (request.Id == null)
            {
                Core.Exceptions.MissingArgumentException.Throw("Id");
            }

            DomainId id;
            if (!DomainId.TryParse(request.Id, out id))
            {
                Core.Exceptions.InvalidArgumentException.Throw("Id");
            }

            var projectSecurity = RequestContext.Directors.ProjectSecurityDirector.GetProjectSecurityById(id);
            ProjectSecurityTranslator translator = new ProjectSecurityTranslator();

            // VA-414 Convert from in memory representation to transport format.
            var transport = new FindProjectSecurityResponse() { ProjectSecurityList = new List<ProjectSecurityData>() };
            // The list holds exactly one element: the translated result of the director lookup.
            transport.ProjectSecurityList.Add(translator.TranslateToTransport(projectSecurity));
            return transport;
        }

        public class Parameters : BaseRequest
        {
            /// <summary>
            /// Id of the security for which we need data
            /// </summary>
            public string Id { get; set; }
        }
    }
}
