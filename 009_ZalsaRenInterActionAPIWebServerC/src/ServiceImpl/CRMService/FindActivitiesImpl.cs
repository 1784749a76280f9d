/*
 * Serves the activity search request in one of two modes. Execute rejects a request that carries
 * both simple and advanced criteria, hands a request with only advanced criteria to
 * ExecuteAdvanced, and otherwise runs the simple search itself. Each path initializes the request
 * context with the token and request id and validates the request with its own validator. It then
 * converts the transport data into core models and calls the activity director taken from
 * RequestContext. Finally it copies the translated activities, projects and originators, the total
 * count and the next-page flag into a FindActivitiesResponse.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    using System.Text;

    using ZalsaRen.InterAction.API.Common;
    using ZalsaRen.InterAction.API.Common.Enumeration;
    using ZalsaRen.InterAction.API.Common.Logging;
    using ZalsaRen.InterAction.API.Core.Exceptions;
    using ZalsaRen.InterAction.API.Core.Models;
    using ZalsaRen.InterAction.API.Core.Models.AdvancedSearch;
    using ZalsaRen.InterAction.API.Core.Translators;
    using ZalsaRen.InterAction.API.Core.Validators;
    using ZalsaRen.InterAction.API.Transport.Requests;
    using ZalsaRen.InterAction.API.Transport.Responses;
    using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

    /// <summary>
    /// Returns the activities that match the given simple or advanced search criteria.
    /// </summary>
    public class FindActivitiesImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindActivitiesImpl.Parameters, FindActivitiesResponse>
    {
        /// <summary>
        /// The complex type that encapsulates all the service parameters
        /// </summary>
        public class Parameters : BaseRequest
        {
            /// <summary>
            /// Mutually exclusive with SearchCriteria: Execute throws when both are set, and the
            /// presence of this property alone selects the advanced search path.
            /// </summary>
            public ActivityAdvancedSearchCriteriaData AdvancedSearchCriteria { get; set; }

            /// <summary>
            /// Gets or sets the search criteria.
            /// </summary>
            public ActivitySearchCriteriaData SearchCriteria { get; set; }

            /// <summary>
            /// Gets or sets the return options.
            /// </summary>
            public ActivityReturnOptionsData ReturnOptions { get; set; }

            /// <summary>
            /// Gets or sets the paging options.
            /// </summary>
            public PageContextData PagingOptions { get; set; }

            /// <summary>
            /// Builds a labelled text form of the four inputs, one Append per property in a fixed
            /// order; the advanced criteria are labelled AdvancedSearchCriteriaData rather than by
            /// their property name.
            /// </summary>
            public override string ToString()
            {
                StringBuilder parameters = new StringBuilder();
                parameters.Append(SearchCriteria, "SearchCriteria");
                parameters.Append(AdvancedSearchCriteria, "AdvancedSearchCriteriaData");
                parameters.Append(ReturnOptions, "ReturnOptions");
                parameters.Append(PagingOptions, "PagingOptions");
                return parameters.ToString();
            }
        }

        /// <summary>
        /// Entry point for both search modes: a request with only AdvancedSearchCriteria goes to
        /// ExecuteAdvanced, and a request with neither criteria or only SearchCriteria takes the
        /// simple path below.
        /// </summary>
        public FindActivitiesResponse Execute(string token, Parameters request)
        {
            FindActivitiesResponse result = new FindActivitiesResponse();

            // Checked before Initialize, so a request with both criteria populated fails before
            // the token or request id is used.
            if ((request.AdvancedSearchCriteria != null) && (request.SearchCriteria != null))
            {
                throw new SimpleErrorCodeException(ErrorCode.WeCannotHaveBothAdvancedSearchCriteriaAndSearchCriteriaPopulated);
            }

            if (request.AdvancedSearchCriteria != null)
            {
                // ExecuteAdvanced does its own Initialize and validation, so returning here keeps
                // the simple-search validator from running on an advanced request.
                return this.ExecuteAdvanced(token, request);
            }

            Initialize(token, request.RequestId);

            var transformValidator = new FindActivitiesTranslateValidator();
            transformValidator.Validate(request);

            var activityDirector = RequestContext.Directors.ActivityDirector;
            var searchCriteria = new ActivitySearchCriteriaModel(request.SearchCriteria);

            ActivityReturnOptionsModel returnOptions = null;
            if (request.ReturnOptions != null)
            {
                returnOptions = new ActivityReturnOptionsModel(request.ReturnOptions);
            }

            SortModel<ActivitySortFields> sortContext = null;
            // A sort model exists only when ReturnOptions is present and carries a SortContext;
            // paging is independent, so a request can page without sorting.
            if (request.ReturnOptions != null && request.ReturnOptions.SortContext != null)
            {
                sortContext = new SortModel<ActivitySortFields>(request.ReturnOptions.SortContext);
            }

            PagingOptionsModel pagingOptions = null;
            if (request.PagingOptions != null)
            {
                pagingOptions = new PagingOptionsModel(request.PagingOptions);
            }

            // Absent options reach the director as null rather than as defaults; here sort comes
            // before paging, the reverse of the advanced call.
            var findResult = activityDirector.FindActivities(searchCriteria, returnOptions, sortContext, pagingOptions);

            // Each collection is translated only when the director returned one, so a missing
            // collection stays unset in the response instead of becoming empty.
            if (findResult.Activities != null)
            {
                result.Activities = ServerObjectTranslator.Translate(findResult.Activities);
            }

            if (findResult.Projects != null)
            {
                result.Projects = ServerObjectTranslator.Translate(findResult.Projects);
            }

            if (findResult.Originators != null)
            {
                result.Originators = ServerObjectTranslator.Translate(findResult.Originators);
            }

            if (findResult.TotalCount != null)
            {
                result.TotalCount = findResult.TotalCount;
            }

            // HasNextPage is copied unconditionally, unlike the collections and TotalCount above.
            result.HasNextPage = findResult.HasAnotherPage;

            return result;
        }

        /// <summary>
        /// Runs the same pipeline as the simple path, but with the advanced validator, a compound
        /// search expression and separate activity search options.
        /// </summary>
        private FindActivitiesResponse ExecuteAdvanced(string token, Parameters request)
        {
            Initialize(token, request.RequestId);

            var transformValidator = new FindActivitiesAdvancedTranslateValidator();
            transformValidator.Validate(request);

            // Both models read members of AdvancedSearchCriteria, which is non-null here because
            // Execute calls this method only when it is set.
            var searchCriteria = new ActivityAdvancedSearchModel(request.AdvancedSearchCriteria.CompoundSearchExpression);

            var activitySearchOptions = new ActivityAdvancedSearchOptionsModel(request.AdvancedSearchCriteria.ActivitySearchOptionsData);

            var activityDirector = RequestContext.Directors.ActivityDirector;

            ActivityReturnOptionsModel returnOptions = null;
            if (request.ReturnOptions != null)
            {
                returnOptions = new ActivityReturnOptionsModel(request.ReturnOptions);
            }

            SortModel<ActivitySortFields> sortContext = null;
            if (request.ReturnOptions != null && request.ReturnOptions.SortContext != null)
            {
                sortContext = new SortModel<ActivitySortFields>(request.ReturnOptions.SortContext);
            }

            PagingOptionsModel pagingOptions = null;
            if (request.PagingOptions != null)
            {
                pagingOptions = new PagingOptionsModel(request.PagingOptions);
            }

            // Paging precedes sort in this call, the reverse of the order used by FindActivities.
            var findResult = activityDirector.FindActivitiesAdvanced(searchCriteria, activitySearchOptions, returnOptions, pagingOptions, sortContext);

            FindActivitiesResponse result = new FindActivitiesResponse();
            // TotalCount is nullable; it is copied only when it has a value, otherwise the
            // response keeps its default.
            if (findResult.TotalCount.HasValue)
            {
                result.TotalCount = findResult.TotalCount.Value;
            }

            if (findResult.Activities != null)
            {
                result.Activities = ServerObjectTranslator.Translate(findResult.Activities);
            }

            if (findResult.Projects != null)
            {
                result.Projects = ServerObjectTranslator.Translate(findResult.Projects);
            }

            if (findResult.Originators != null)
            {
                result.Originators = ServerObjectTranslator.Translate(findResult.Originators);
            }

            result.HasNextPage = findResult.HasAnotherPage;

            return result;
        }
    }
}
