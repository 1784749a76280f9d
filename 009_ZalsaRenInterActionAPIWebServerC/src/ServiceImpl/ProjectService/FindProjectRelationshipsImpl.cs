/*
 * Pages through relationships between projects. After validation, the search criteria are always
 * turned into a model, while return options, sort context and paging options are converted only
 * when sent. The project relationship director then runs the find. Relationship models and related
 * projects are translated to transport lists when present, the total count and next-page flag are
 * copied, and ProjectRelationships is never null in the returned response.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService
{
    /// <summary>
    /// Service implementation for an API operation
    /// </summary>
    public class FindProjectRelationshipsImpl : BaseServiceImpl,
        IServiceMethodTokenAndRequestImpl<FindProjectRelationshipsImpl.Parameters, FindProjectRelationshipsResponse>
    {
        /// <summary>
        /// Implements the service method
        /// </summary>
        /// <param name="token">The authentication token (blank valid for anonymous)</param>
        /// <param name="request">The request parameters</param>
        /// <returns>Response object</returns>
        public FindProjectRelationshipsResponse Execute(
            string token,
            Parameters request)
        {
            // The response exists before Initialize and validation run, but it is returned only
            // after the find.
            FindProjectRelationshipsResponse response = new FindProjectRelationshipsResponse();

            Initialize(token, request.RequestId);

            FindProjectRelationshipsTranslateValidator validator = new FindProjectRelationshipsTranslateValidator();

            validator.Validate(request);

            // Unlike the other parts of the request, SearchCriteria is converted here with no null
            // check.
            ProjectRelationshipSearchCriteriaModel searchCriteriaModel =
                new ProjectRelationshipSearchCriteriaModel(request.SearchCriteria);

            ProjectRelationshipReturnOptionsModel returnOptionsModel = null;
            if (request.ReturnOptions != null)
            {
                returnOptionsModel = new ProjectRelationshipReturnOptionsModel(request.ReturnOptions);
            }

            SortModel<ProjectRelationshipSortFields> returnSort = null;
            // The sort context sits inside ReturnOptions, so ReturnOptions is tested first; the
            // sort is built over ProjectRelationshipSortFields.
            if (request.ReturnOptions != null && request.ReturnOptions.SortContext != null)
            {
                returnSort = new SortModel<ProjectRelationshipSortFields>(request.ReturnOptions.SortContext);
            }

            PagingOptionsModel pagingOptions = null;
            if (request.PagingOptions != null)
            {
                pagingOptions = new PagingOptionsModel(request.PagingOptions);
            }

            // The argument order is criteria, return options, sort, then paging; each of the last
            // three may be null.
            ProjectRelationshipDirector.FindResult findResult =
                RequestContext.Directors.ProjectRelationshipDirector.FindProjectRelationships(
                    searchCriteriaModel,
                    returnOptionsModel,
                    returnSort,
                    pagingOptions);

            if (findResult.ProjectRelationshipModels != null)
            {
                response.ProjectRelationships =
                    ServerObjectTranslator.TranslateToTransportList(findResult.ProjectRelationshipModels);
            }

            // The nullable count is unwrapped into response.TotalCount, which is left untouched
            // when the find reports no count.
            if (findResult.TotalCount != null)
            {
                response.TotalCount = findResult.TotalCount.Value;
            }

            // Related projects are filled only when the result carries them; unlike relationships,
            // they get no empty default.
            if (findResult.RelatedProjects != null)
            {
                response.RelatedProjects =
                    ServerObjectTranslator.TranslateToTransportList(findResult.RelatedProjects);
            }

            response.HasNextPage = findResult.HasNextPage;

            // This runs after everything else, so a find with no relationship models still returns
            // an empty list instead of null.
            if (response.ProjectRelationships == null)
            {
                response.ProjectRelationships = new System.Collections.Generic.List<ProjectRelationshipData>();
            }

            return response;
        }

        /// <summary>
        /// Method parameters
        /// </summary>
        public class Parameters : BaseRequest
        {
            public ProjectRelationshipSearchCriteriaData SearchCriteria { get; set; }

            public ProjectRelationshipReturnOptionsData ReturnOptions { get; set; }

            /// <summary>
            /// Details on how to split the results into pages
            /// </summary>
            public PageContextData PagingOptions { get; set; }
        }
    }
}
