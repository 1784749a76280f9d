using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models.AdvancedSearch;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using System.Text;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    using ZalsaRen.InterAction.API.Common;
    using ZalsaRen.InterAction.API.Common.Enumeration;
    using ZalsaRen.InterAction.API.Common.Logging;
    using ZalsaRen.InterAction.API.Core.Models;
    using ZalsaRen.InterAction.API.Core.Translators;
    using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl;
    using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

    /// <summary>
    /// Handles the FindRelationships call by sending it to either a basic or an advanced
    /// relationship search, then building one response shape from the director's result.
    /// </summary>
    public class FindRelationshipsImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindRelationshipsImpl.Parameters, FindRelationshipsResponse>
    {
        /// <summary>
        ///   Find relationships
        /// </summary>
        /// <param name="token"> A token can be used to hold a connection and to provide a transactional context for a series of method calls. Pass null to use a token on the header. </param>
        /// <param name="request"> The request object for find relationships. </param>
        /// <returns> The response object for find relationships. </returns>
        public FindRelationshipsResponse Execute(string token, Parameters request)
        {
            // The basic and advanced criteria are mutually exclusive. Supplying both is rejected
            // before Initialize runs, so no request context is set up for a request that cannot be
            // served.
            if (request.AdvancedSearchCriteria != null && request.SearchCriteria != null)
            {
                throw new SimpleErrorCodeException(ErrorCode.WeCannotHaveBothAdvancedSearchCriteriaAndSearchCriteriaPopulated);
            }

            // Only the presence of advanced criteria picks the advanced path. A request with
            // neither criteria set takes the basic path, and the basic validator then sees a null
            // SearchCriteria.
            if (request.AdvancedSearchCriteria != null)
            {
                return this.ExecuteAdvanced(token, request);
            }
            else
            {
                // Initialize must run before RequestContext is read below, because the directors
                // come from that context.
                this.Initialize(token, request.RequestId);

                // Validation runs before any model is built, so the model constructors only ever
                // receive input that has passed validation.
                FindRelationshipsTranslateValidator validator = new FindRelationshipsTranslateValidator();
                validator.Validate(request);

                RelationshipSearchCriteriaModel searchCriteria = new RelationshipSearchCriteriaModel(request.SearchCriteria);
                var relationshipDirector = this.RequestContext.Directors.RelationshipDirector;

                RelationshipReturnOptionsModel returnOptions = null;
                if (request.ReturnOptions != null)
                {
                    returnOptions = new RelationshipReturnOptionsModel(request.ReturnOptions);
                }

                // Sorting lives inside ReturnOptions. When ReturnOptions is absent, the sort stays
                // null even if the caller intended one, and the director uses its own order.
                SortModel<RelationshipSortFields> sortContext = null;
                if (request.ReturnOptions != null && request.ReturnOptions.SortContext != null)
                {
                    sortContext = new SortModel<RelationshipSortFields>(request.ReturnOptions.SortContext);
                }

                // A null paging model is passed straight through. The director decides what an
                // unpaged request returns.
                PagingOptionsModel pagingOptions = null;
                if (request.PagingOptions != null)
                {
                    pagingOptions = new PagingOptionsModel(request.PagingOptions);
                }

                var relationshipResult = relationshipDirector.FindRelationships(searchCriteria, returnOptions, pagingOptions, sortContext);

                return this.BuildResponse(relationshipResult);
            }
        }

        /// <summary>
        /// This used the Advanced Search rather then the Normal Search to search for more then one person
        /// at a time.
        /// </summary>
        private FindRelationshipsResponse ExecuteAdvanced(string token, Parameters request)
        {
            // The advanced path does its own Initialize, because Execute hands off before its own
            // Initialize call.
            this.Initialize(token, request.RequestId);

            //// Let us validate this thing
            FindRelationshipsAdvancedTranslateValidator validator = new FindRelationshipsAdvancedTranslateValidator();
            validator.Validate(request);

            // This assumes the validator has already rejected a null CompoundSearchExpression or
            // null RelationshipSearchOptions, since both are dereferenced without a check here.
            RelationshipAdvancedSearchModel searchCriteria = new RelationshipAdvancedSearchModel(request.AdvancedSearchCriteria.CompoundSearchExpression);
            RelationshipAdvancedSearchOptionsModel searchOptions = new RelationshipAdvancedSearchOptionsModel(request.AdvancedSearchCriteria.RelationshipSearchOptions);

            var relationshipDirector = this.RequestContext.Directors.RelationshipDirector;

            //// Convert the return options to its model
            RelationshipReturnOptionsModel returnOptions = null;
            if (request.ReturnOptions != null)
            {
                returnOptions = new RelationshipReturnOptionsModel(request.ReturnOptions);
            }

            // This follows the same rule as the basic path: no ReturnOptions means no sort
            // context.
            SortModel<RelationshipSortFields> sortContext = null;
            if (request.ReturnOptions != null && request.ReturnOptions.SortContext != null)
            {
                sortContext = new SortModel<RelationshipSortFields>(request.ReturnOptions.SortContext);
            }

            PagingOptionsModel pagingOptions = null;
            if (request.PagingOptions != null)
            {
                pagingOptions = new PagingOptionsModel(request.PagingOptions);
            }

            //// Now we can execute this thing
            var relationshipResult = relationshipDirector.FindRelationshipsAdvanced(searchCriteria, searchOptions, returnOptions, pagingOptions, sortContext);

            return this.BuildResponse(relationshipResult);
        }

        /// <summary>
        /// Method to build the response for the service implementation.
        /// </summary>
        /// <param name="relationshipResult"> holds all the information gathered by the search. </param>
        /// <returns> FindRelationshipsResponse containing a list of contacts, related contacts, and relationships.</returns>
        private FindRelationshipsResponse BuildResponse(ZalsaRen.InterAction.API.Core.Directors.RelationshipDirector.FindRelationshipsResult relationshipResult)
        {
            // Both search paths share this builder. Each collection is translated only when the
            // director returned it, so absent parts stay null in the response rather than becoming
            // empty lists.
            FindRelationshipsResponse request = new FindRelationshipsResponse();
            if (relationshipResult.TotalCount != null)
            {
                // TotalCount is copied only when the director computed it. Otherwise the response
                // leaves it unset, which is distinct from a count of zero.
                request.TotalCount = new int?(relationshipResult.TotalCount.Value);
            }

            // HasNextPage is always copied, whether or not paging options were supplied.
            request.HasNextPage = relationshipResult.HasAnotherPage;

            if (relationshipResult.Relationships != null)
            {
                request.Relationships = ServerObjectTranslator.Translate(relationshipResult.Relationships);
            }

            if (relationshipResult.Contacts != null)
            {
                request.Contacts = ServerObjectTranslator.TranslateToTransportList(relationshipResult.Contacts);
            }

            if (relationshipResult.RelatedContacts != null)
            {
                request.RelatedContacts = ServerObjectTranslator.TranslateToTransportList(relationshipResult.RelatedContacts);
            }
            
            // Converse relationships are translated separately from Relationships, so a caller can
            // tell the two directions apart.
            if (relationshipResult.ConverseRelationships != null)
            {
                request.ConverseRelationships = ServerObjectTranslator.Translate(relationshipResult.ConverseRelationships);
            }
            
            return request;
        }

        /// <summary>
        ///   Request object requesting the Relationship Service
        /// </summary>
        public class Parameters : BaseRequest
        {
            /// <summary>
            ///   Gets or sets RelationshipSearchCriteria
            /// </summary>
            public RelationshipSearchCriteriaData SearchCriteria { get; set; }

            /// <summary>
            /// Gets or sets the advanced search criteria.
            /// </summary>
            public RelationshipAdvancedSearchCriteriaData AdvancedSearchCriteria { get; set; }
            
            /// <summary>
            ///   Gets or sets ReturnOptions
            /// </summary>
            public RelationshipReturnOptionsData ReturnOptions { get; set; }

            /// <summary>
            /// Gets or sets the paging options.
            /// </summary>
            public PageContextData PagingOptions { get; set; }

            /// <summary>
            /// Builds a string of the request's values
            /// </summary>
            /// <returns> Returns string list containing all the Object variables </returns>
            public override string ToString()
            {
                // The Append(value, label) overload comes from a StringBuilder extension in the
                // imported namespaces. The fields are logged in the same order as the properties.
                StringBuilder toStringMessage = new StringBuilder();
                toStringMessage.Append(this.SearchCriteria, "SearchCriteria");
                toStringMessage.Append(this.AdvancedSearchCriteria, "AdvancedSearchCriteriaData");
                toStringMessage.Append(this.ReturnOptions, "ReturnOptions");
                toStringMessage.Append(this.PagingOptions, "PagingOptions");
                return toStringMessage.ToString();
            }
        }
    }
}
