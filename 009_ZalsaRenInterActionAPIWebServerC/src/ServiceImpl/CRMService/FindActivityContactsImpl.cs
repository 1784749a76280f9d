/*
 * Serves a search for contacts linked to activities. Execute initializes the request context with
 * the token and request id and validates the request. It then converts the criteria, return
 * options, paging and sort context into core models, asks the activity contact director for
 * matches and translates them into transport objects. Optional inputs that are absent reach the
 * director as null.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    using ZalsaRen.InterAction.API.Common.Enumeration;
    using ZalsaRen.InterAction.API.Common.Logging;
    using ZalsaRen.InterAction.API.Core.Models;
    using ZalsaRen.InterAction.API.Core.Validators;
    using ZalsaRen.InterAction.API.Transport.Objects;
    using ZalsaRen.InterAction.API.Transport.Requests;
    using ZalsaRen.InterAction.API.Transport.Responses;
    using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object;
    using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

    /// <summary>
    /// Returns the contacts linked to activities that match the given search criteria.
    /// </summary>
    public class FindActivityContactsImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindActivityContactsImpl.Parameters, FindActivityContactsResponse>
    {
        /// <summary>
        /// The complex type that encapsulates all the service parameters
        /// </summary>
        public class Parameters : BaseRequest
        {
            /// <summary>
            /// Gets or sets the search criteria.
            /// </summary>
            public ActivityContactSearchCriteriaData SearchCriteria { get; set; }

            /// <summary>
            /// Gets or sets the return options.
            /// </summary>
            public ActivityContactReturnOptionsData ReturnOptions { get; set; }

            /// <summary>
            /// Gets or sets the paging options.
            /// </summary>
            public PageContextData PagingOptions { get; set; }
        }

        /// <summary>
        /// Unlike the activity search, this path checks the sort context's fields against
        /// ContactSortFields before the sort model is built.
        /// </summary>
        public FindActivityContactsResponse Execute(string token, Parameters request)
        {
            FindActivityContactsResponse result = new FindActivityContactsResponse();
            Initialize(token, request.RequestId);

            var transformValidator = new FindActivityContactsTranslateValidator();
            transformValidator.Validate(request);

            var activityContactDirector = RequestContext.Directors.ActivityContactDirector;
            var searchCriteria = new ActivityContactSearchCriteriaModel(request.SearchCriteria);

            ActivityContactReturnOptionsModel returnOptions = null;
            if (request.ReturnOptions != null)
            {
                returnOptions = new ActivityContactReturnOptionsModel(request.ReturnOptions);
            }

            PagingOptionsModel pagingOptions = null;
            if (request.PagingOptions != null)
            {
                pagingOptions = new PagingOptionsModel(request.PagingOptions);
            }

            SortModel<ContactSortFields> sortContext = null;
            // A sort context is considered only when ReturnOptions is present, so a SortContext
            // cannot be supplied on its own.
            if (request.ReturnOptions != null && request.ReturnOptions.SortContext != null)
            {
                // Validation runs before the model is created, so a sort context naming
                // unsupported fields never reaches the director.
                new SimpleValidator(RequestContext).ValidateSortContext<ContactSortFields>(request.ReturnOptions.SortContext);
                sortContext = new SortModel<ContactSortFields>(request.ReturnOptions.SortContext);
            }

            // Arguments go in the order criteria, return options, paging, sort.
            var findResult = activityContactDirector.FindActivityContacts(searchCriteria, returnOptions, pagingOptions, sortContext);

            // Contacts are translated only when the director returns a list; a null list leaves
            // ActivityContacts unset in the response.
            if (findResult.ActivityContacts != null)
            {
                var translator = new ActivityContactInformationDataTranslator();
                result.ActivityContacts = translator.TranslateToTransportList<ActivityContactInformationModel, ActivityContactInformationData>(findResult.ActivityContacts);
            }

            // HasNextPage is copied whatever the result contained, while TotalCount is copied only
            // when it has a value.
            result.HasNextPage = findResult.HasNextPage;

            if (findResult.TotalCount.HasValue)
            {
                result.TotalCount = findResult.TotalCount;
            }

            return result;
        }
    }
}
