/*
 * Searches project types for a caller. Search criteria are required, return options are always
 * wrapped in a model even when absent, and a sort model is built only when a sort context is
 * supplied. The project type director returns a result. Its list and its total count are copied
 * onto the response only when present, so either may be left unset.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService
{
    public class FindProjectTypesImpl:
      BaseServiceImpl,
      IServiceMethodTokenAndRequestImpl<FindProjectTypesImpl.Parameters, FindProjectTypesResponse>
    {
        public FindProjectTypesResponse Execute(string token, Parameters request)
        {
            FindProjectTypesResponse response = new FindProjectTypesResponse();
            Initialize(token, request.RequestId);

            // Search criteria are mandatory here, unlike the return options. A null value is
            // reported as a missing argument under the name ProjectTypeSearchCriteria rather than
            // the property name.
            if (request.SearchCriteria == null)
            {
                MissingArgumentException.Throw("ProjectTypeSearchCriteria");
            }

            ProjectTypeSearchCriteriaModel projectTypeSearchCriteria = new ProjectTypeSearchCriteriaModel(request.SearchCriteria);
            // The return options model is constructed from request.ReturnOptions even when that is
            // null, so the director always receives a non-null options object.
            ProjectTypeReturnOptionsModel returnOptions = new ProjectTypeReturnOptionsModel(request.ReturnOptions);

            SimpleSortModel sortModel = null;
            // Sorting is optional. Without ReturnOptions or its SortContext, sortModel stays null
            // and is passed to the director as null.
            if (request.ReturnOptions != null && request.ReturnOptions.SortContext != null)
            {
                sortModel = new SimpleSortModel(request.ReturnOptions.SortContext);
            }

            ProjectTypeDirector projectTypeDirector = RequestContext.Directors.ProjectTypeDirector;

            var projectTypeResult = projectTypeDirector.FindProjectTypes(projectTypeSearchCriteria, returnOptions, sortModel);
            if (projectTypeResult.ProjectTypes != null)
            {
                ProjectTypeTranslator translator = new ProjectTypeTranslator();

                response.ProjectTypes = ServerObjectTranslator.TranslateToTransportList(projectTypeResult.ProjectTypes);
            }
            if (projectTypeResult.TotalCount.HasValue)
            {
                response.TotalCount = projectTypeResult.TotalCount;
            }

            return response;
        }

        public class Parameters : BaseRequest
        {
            /// <summary>
            /// The criteria to use when searching for project types.
            /// </summary>
            public ProjectTypeSearchCriteriaData SearchCriteria { get; set; }

            /// <summary>
            /// The options to use for determining what is returned.
            /// </summary>
            public ProjectTypeReturnOptionsData ReturnOptions { get; set; }
        }
    }
}
