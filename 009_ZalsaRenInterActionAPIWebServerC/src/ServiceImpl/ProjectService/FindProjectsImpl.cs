/*
 * Searches projects in one of two modes, chosen by which criteria the request carries. Execute
 * rejects requests that fill both SearchCriteria and AdvancedSearchCriteria, hands advanced
 * requests to ExecuteAdvanced, and otherwise requires simple criteria. Both paths use
 * GetSortOptions for validated sorting, build optional paging and return option models the same
 * way, and call the matching project director search. Each then passes the director's result to
 * BuildResponse.
 */
using System.Collections.Generic;
using System.Text;

using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Models.AdvancedSearch;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService
{
    public class FindProjectsImpl : BaseServiceImpl,
    IServiceMethodTokenAndRequestImpl<FindProjectsImpl.Parameters, FindProjectsResponse>
    {
        public FindProjectsResponse Execute(string token, Parameters request)
        {
            // The mode check runs before Initialize, so a request with both criteria set fails
            // with an error code before the token is used. An advanced request is initialized
            // inside ExecuteAdvanced instead.
            if (request.AdvancedSearchCriteria != null && request.SearchCriteria != null)
            {
                throw new SimpleErrorCodeException(ErrorCode.WeCannotHaveBothAdvancedSearchCriteriaAndSearchCriteriaPopulated);
            }
            else if (request.AdvancedSearchCriteria != null)
            {
                return ExecuteAdvanced(token, request);
            }

            Initialize(token, request.RequestId);

            // This is reached only when AdvancedSearchCriteria is null, so a request with neither
            // criteria set is reported as missing ProjectSearchCriteria.
            if (request.SearchCriteria == null)
            {
                MissingArgumentException.Throw("ProjectSearchCriteria");
            }

            // The simple search criteria model is built from the request context as well as the
            // transport criteria.
            var searchCriteria = new ProjectSearchCriteriaModel(request.SearchCriteria, RequestContext);
            var sortModel = GetSortOptions(request);

            // Paging and return options are optional and reach the director as null when the
            // request omits them.
            PagingOptionsModel pagingOptions = null;
            if (request.PagingOptions != null)
            {
                pagingOptions = new PagingOptionsModel(request.PagingOptions);
            }
            var returnOptions = request.ReturnOptions != null ? new ProjectReturnOptionsModel(request.ReturnOptions) : null;
            var projectDirector = RequestContext.Directors.ProjectDirector;
            var pageResult = projectDirector.FindProjects(searchCriteria, returnOptions, pagingOptions, sortModel);
            FindProjectsResponse response = BuildResponse(pageResult);

            return response;
        }

        /// <summary>
        /// Builds a typed sort model only when ReturnOptions carries a SortContext. The context is
        /// validated for ProjectSortFields before the model is constructed. Otherwise the method
        /// returns null, which both search paths pass straight to the director.
        /// </summary>
        private SortModel<ProjectSortFields> GetSortOptions(Parameters request)
        {
            SortModel<ProjectSortFields> sortModel = null;
            if (request.ReturnOptions != null && request.ReturnOptions.SortContext != null)
            {
                new FindProjectsTranslateValidator().ValidateSortContext<ProjectSortFields>(request.ReturnOptions.SortContext);
                sortModel = new SortModel<ProjectSortFields>(request.ReturnOptions.SortContext);
            }

            return sortModel;
        }

        private FindProjectsResponse ExecuteAdvanced(string token, Parameters request)
        {
            FindProjectsResponse response = new FindProjectsResponse();

            Initialize(token, request.RequestId);
            // The advanced path reads the compound expression and the search options from
            // AdvancedSearchCriteria without the request context. SearchCriteria is null here,
            // because Execute has already rejected requests that set both.
            var searchCriteria = new ProjectAdvancedSearchModel(request.AdvancedSearchCriteria.ServerCompoundSearchExpression);
            var searchOptions = new ProjectAdvancedSearchOptionsModel(request.AdvancedSearchCriteria.ServerProjectSearchOptions);
            var sortModel = GetSortOptions(request);

            PagingOptionsModel pagingOptions = null;
            if (request.PagingOptions != null)
            {
                pagingOptions = new PagingOptionsModel(request.PagingOptions);
            }

            var returnOptions = request.ReturnOptions != null ? new ProjectReturnOptionsModel(request.ReturnOptions) : null;
            var projectDirector = RequestContext.Directors.ProjectDirector;

            var pageResult = projectDirector.FindProjectsAdvanced(searchCriteria, searchOptions, returnOptions, pagingOptions, sortModel);

            return BuildResponse(pageResult);
        }

        /// <summary>
        /// Shared by both search paths. TotalCount is copied only when the director supplied one.
        /// Projects and field definitions are translated only when non-null, so absent parts leave
        /// the response's defaults in place. HasNextPage is always copied.
        /// </summary>
        private static FindProjectsResponse BuildResponse(ProjectDirector.FindResult findResult)
        {
            FindProjectsResponse response = new FindProjectsResponse();

            if (findResult.TotalCount.HasValue)
            {
                response.TotalCount = findResult.TotalCount.Value;
            }

            response.HasNextPage = findResult.HasNextPage;

            if (findResult.ProjectModels != null)
            {
                response.Projects = ServerObjectTranslator.TranslateToTransportList(findResult.ProjectModels);
            }

            if (findResult.ProjectFieldDefinitions != null)
            {
                // Only the Values of the field definition collection are copied into a list for
                // translation; its keys are not carried into the response.
                var definitionList = new List<IProjectFieldDefinition>(findResult.ProjectFieldDefinitions.Values);
                response.ProjectFieldDefinitions = ServerObjectTranslator.TranslateToTransportList(definitionList);
            }
            return response;
        }

        public class Parameters : BaseRequest
        {
            /// <summary>
            /// The criteria to use when searching for projects.
            /// </summary>
            public ProjectSearchCriteriaData SearchCriteria { get; set; }

            /// <summary>
            /// The criteria to use when searching for projects.
            /// </summary>
            public ProjectAdvancedSearchCriteriaData AdvancedSearchCriteria { get; set; }

            /// <summary>
            /// Optional.  The options to use for determining what is returned.
            /// </summary>
            public ProjectReturnOptionsData ReturnOptions { get; set; }

            /// <summary>
            /// Optional.  The options to use for determining what is returned.
            /// </summary>
            public PageContextData PagingOptions { get; set; }

            /// <summary>
            /// Builds a text form of the request from its four parts. Each part is labelled with
            /// its property name through a StringBuilder Append overload that takes a value and a
            /// label.
            /// </summary>
            public override string ToString()
            {
                StringBuilder result = new StringBuilder();
                result.Append(SearchCriteria, "SearchCriteria");
                result.Append(AdvancedSearchCriteria, "AdvancedSearchCriteria");
                result.Append(ReturnOptions, "ReturnOptions");
                result.Append(PagingOptions, "PagingOptions");

                return result.ToString();
            }
        }
    }
}
