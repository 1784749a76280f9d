/*
 * Looks up the security entries for one project. The token and request id initialize the base
 * class, and the ProjectId string is checked and parsed into a DomainId. The project security
 * director returns the matching models, and each one is translated into transport data in the
 * response list.
 */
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
    public class FindProjectSecurityImpl : BaseServiceImpl,
      IServiceMethodTokenAndRequestImpl<FindProjectSecurityImpl.Parameters, FindProjectSecurityResponse>
    {
        public FindProjectSecurityResponse Execute(string token, Parameters request)
        {
            Initialize(token, request.RequestId);

            // A null ProjectId is reported as a missing argument. A non-null value that
            // DomainId.TryParse rejects is reported as an invalid argument, so callers see two
            // distinct argument errors.
            if (request.ProjectId == null)
            {
                MissingArgumentException.Throw("ProjectId");
            }

            DomainId projectId;
            if (!DomainId.TryParse(request.ProjectId, out projectId))
            {
                InvalidArgumentException.Throw("ProjectId");
            }

            var projectSecurities = RequestContext.Directors.ProjectSecurityDirector.FindProjectSecurityForProjectId(projectId);
            ProjectSecurityTranslator translator = new ProjectSecurityTranslator();
           
            return new FindProjectSecurityResponse
            {
              ProjectSecurityList = projectSecurities.Select(model => { return translator.TranslateToTransport(model); }).ToList()
            };
        }

        public class Parameters : BaseRequest
        {
            /// <summary>
            /// projectId for which we need to find security
            /// </summary>
            public string ProjectId { get; set; }
        }
    }
}
