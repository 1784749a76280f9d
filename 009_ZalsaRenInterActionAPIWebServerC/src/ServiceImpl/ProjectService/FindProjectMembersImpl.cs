/*
 * Pages through the members of a project. Execute validates the request, then turns each optional
 * part of it into its core model only when that part is present: search criteria, return options,
 * nested contact return options, sort context and paging options. It passes them to the project
 * member director, with the project id taken from the search criteria model. The find result's
 * members, next-page flag, total count and projects are then copied into the response, each of the
 * optional ones only when present.
 */
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Models.AdvancedSearch;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService
{
    /// <summary>
    /// Service implementation for an API operation
    /// </summary>
    public class FindProjectMembersImpl : BaseServiceImpl,
        IServiceMethodTokenAndRequestImpl<FindProjectMembersImpl.Parameters, FindProjectMembersResponse>
    {
        /// <summary>
        /// Implements the service method
        /// </summary>
        /// <param name="token">The authentication token (blank valid for anonymous)</param>
        /// <param name="request">The request parameters</param>
        /// <returns>Response object</returns>
        /// <exception cref="ArgumentCheckException">With embedded server exception noting problem</exception>
        /// <exception cref="BaseAPIFaultException">With embedded server exception noting problem</exception>
        public FindProjectMembersResponse Execute(
            string token,
            FindProjectMembersImpl.Parameters request)
        {
            // The response is created before Initialize, but it is filled only after the
            // director's find returns.
            FindProjectMembersResponse response = new FindProjectMembersResponse();
            Initialize(token, request.RequestId);

            var validator = new FindProjectMembersTranslateValidator();
            validator.Validate(request);

            // Each optional model below stays null when its source part of the request is absent,
            // so the director receives null rather than an empty model for anything the caller
            // left out.
            ProjectMemberSearchCriteriaModel searchCriteriaModel = null;
            if (request.SearchCriteria != null)
            {
                searchCriteriaModel = new ProjectMemberSearchCriteriaModel(request.SearchCriteria);
            }

            ProjectMemberReturnOptionsModel returnOptionsModel = null;
            if (request.ReturnOptions != null)
            {
                returnOptionsModel = new ProjectMemberReturnOptionsModel(request.ReturnOptions);
            }

            ContactReturnOptionsModel contactReturnOptions = null;
            // Contact return options and the sort context are nested inside ReturnOptions, so both
            // checks test ReturnOptions first to avoid dereferencing a null parent.
            if (request.ReturnOptions != null && request.ReturnOptions.ContactReturnOptions != null)
            {
                contactReturnOptions = new ContactReturnOptionsModel(request.ReturnOptions.ContactReturnOptions);
            }

            ProjectMemberModelSort returnSort = null;
            if (request.ReturnOptions != null && request.ReturnOptions.SortContext != null)
            {
                returnSort = new ProjectMemberModelSort(request.ReturnOptions.SortContext);
            }

            PagingOptionsModel pagingOptions = null;
            if (request.PagingOptions != null)
            {
                pagingOptions = new PagingOptionsModel(request.PagingOptions);
            }

			var projectMemberDirector = RequestContext.Directors.ProjectMemberDirector;
            // The project id is passed as its own argument even though it is read from the same
            // criteria model that is passed next.
            ProjectMemberDirector.FindResult findResult = projectMemberDirector.FindProjectMembers(
                searchCriteriaModel.ProjectId,
                searchCriteriaModel,
                returnOptionsModel,
				contactReturnOptions,
                pagingOptions,
                returnSort);

            ProjectMemberTranslator projectMemberTranslator = new ProjectMemberTranslator();
            // Whether contacts are included in the translated members comes from the return
            // options, and it defaults to false when none were sent.
            bool includeContact = returnOptionsModel != null ? returnOptionsModel.IncludeContact : false;

            // When the result has no member list, ProjectMembers is left as the new response holds
            // it.
            if (findResult.ProjectMembers != null)
            {
                response.ProjectMembers = projectMemberTranslator.TranslateToTransportList(findResult.ProjectMembers,
                                                                                           includeContact);
            }

            response.HasNextPage = findResult.HasNextPage;
            // TotalCount is assigned only when the find produced a count.
            if (findResult.TotalCount.HasValue)
                response.TotalCount = findResult.TotalCount;

            // Projects from the result are translated only when the find returned them.
            if (findResult.Projects != null)
            {
                response.Projects = ServerObjectTranslator.Translate(findResult.Projects);
            }
 
            return response;
        }

        /// <summary>
        /// Method parameters
        /// </summary>
        public class Parameters : BaseRequest
        {
            public ProjectMemberSearchCriteriaData SearchCriteria { get; set; }

            public ProjectMemberReturnOptionsData ReturnOptions { get; set; }

            /// <summary>
            /// Details on how to split the results into pages
            /// </summary>
            public PageContextData PagingOptions { get; set; }
        }
    }
}
