/*
 * Serves a request for project roles. The base class is first initialized with the caller's token
 * and request id. The request's optional module and search criteria then become a criteria model,
 * and the project role director searches with it. The resulting models are translated into
 * transport objects on the response.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService
{
    public class FindProjectRolesImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindProjectRolesImpl.Parameters, FindProjectRolesResponse>
    {
        public FindProjectRolesResponse Execute(string token, Parameters request)
        {
            FindProjectRolesResponse response = new FindProjectRolesResponse();

            Initialize(token, request.RequestId);
            // A narrowed criteria model needs both a non-empty ModuleId and a non-null
            // SearchCriteria. If either is missing, the parameterless model is used, so supplying
            // only one of the two is treated the same as supplying neither.
            ProjectRoleSearchCriteriaModel projectRoleTypeSearchCriteria = !string.IsNullOrEmpty(request.ModuleId) && (request.SearchCriteria != null) ?
              new ProjectRoleSearchCriteriaModel(request.ModuleId, request.SearchCriteria) :
              new ProjectRoleSearchCriteriaModel();
            ProjectRoleDirector projectRoleTypeDirector = RequestContext.Directors.ProjectRoleTypeDirector;
            IList<ProjectRoleModel> projectRoleTypes = projectRoleTypeDirector.FindProjectRoleTypes(projectRoleTypeSearchCriteria);

            response.ProjectRoles = ServerObjectTranslator.TranslateToTransportList(projectRoleTypes);

            return response;
        }

        public class Parameters : BaseRequest
        {
            /// <summary>
            /// Optional.
            /// </summary>
            public string ModuleId { get; set; }

            /// <summary>
            /// Optional. If not specified returns all project roles for the current open module.
            /// </summary>
            public ProjectRoleSearchCriteriaData SearchCriteria { get; set; }
        }
    }
}
