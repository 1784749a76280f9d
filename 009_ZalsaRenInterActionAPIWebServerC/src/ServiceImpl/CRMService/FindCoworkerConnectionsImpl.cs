/*
 * Answers a request for the coworker connections of one contact. Execute validates the transport
 * request, puts defaults in place of missing return and paging options, translates the inputs to
 * models and checks the contact id before it hands off to FindConnections. FindConnections gets a
 * filter from BuildSearchExpression and fetches every matching relationship unpaged. It groups the
 * relationships into connection records with ContactConnectionHelper, sorts them and only then
 * applies the caller's page. Execute calls Initialize first, before any step reads RequestContext.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using ZalsaRen.InterAction.API.Common.AdvancedSearch;
    using ZalsaRen.InterAction.API.Common.Enumeration;
    using ZalsaRen.InterAction.API.Common.Enumeration.Data;
    using ZalsaRen.InterAction.API.Common;
    using ZalsaRen.InterAction.API.Common.Logging;
    using ZalsaRen.InterAction.API.Core.Controllers.Helpers;
    using ZalsaRen.InterAction.API.Core.Directors;
    using ZalsaRen.InterAction.API.Core.Exceptions;
    using ZalsaRen.InterAction.API.Core.Models;
    using ZalsaRen.InterAction.API.Core.Models.AdvancedSearch;
    using ZalsaRen.InterAction.API.Core.Translators;
    using ZalsaRen.InterAction.API.Core.Validators;
    using ZalsaRen.InterAction.API.Data.DataSets;
    using ZalsaRen.InterAction.API.Transport.Objects;
    using ZalsaRen.InterAction.API.Transport.Requests;
    using ZalsaRen.InterAction.API.Transport.Responses;
    using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object;
    using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

    public class FindCoworkerConnectionsImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindCoworkerConnectionsImpl.Parameters, FindCoworkerConnectionsResponse>
    {
        #region Methods

        /// <summary>
        /// Steps run in a fixed order: context setup, transport validation, defaulting and
        /// translation, the alternate-version id check, the search, then the performance log entry.
        /// The result of FindConnections is returned unchanged.
        /// </summary>
        public FindCoworkerConnectionsResponse Execute(string token, Parameters request)
        {
            // Setup Context
            base.Initialize(token, request.RequestId);

            // Validate and translate requests to Model types
            var validator = new DynamicTranslateValidator();
            // Checks the raw transport object before anything in it is translated or dereferenced.
            validator.ValidateTransport(request);

            var translator = new DynamicTranslator();

            // A missing ReturnOptions is replaced with a default data object. The translation and
            // the SortContext check below then never see null, and returnOptions is non-null for
            // FindConnections.
            if (request.ReturnOptions == null)
            {
                request.ReturnOptions = new CoworkerConnectionReturnOptionsData();
            }

            CoworkerConnectionReturnOptionsModel returnOptions = translator.TranslateToModel<CoworkerConnectionReturnOptionsModel>(request.ReturnOptions);

            // Translate Sort object to Model
            if (request.ReturnOptions.SortContext != null)
            {
                // SortContext is wrapped in its own step. When the request has none,
                // returnOptions.SortContext keeps whatever the translator produced, and that value
                // is what Sort receives.
                returnOptions.SortContext = new SimpleSortModel(request.ReturnOptions.SortContext);
            }

            CoworkerConnectionSearchCriteriaModel criteria;
            criteria = translator.TranslateToModel<CoworkerConnectionSearchCriteriaModel>(request.SearchCriteria);

            PagingOptionsModel page;

            // Caller paging is optional. Without it a default PagingOptionsModel is used, and
            // FillInDefaultValues completes it from the request context in either case.
            if (request.PagingOptions != null)
            {
                page = new PagingOptionsModel(request.PagingOptions);
            }
            else
            {
                page = new PagingOptionsModel();
            }

            page.FillInDefaultValues(RequestContext);

            if (criteria != null)
            {
                var validator2 = new SimpleValidator(RequestContext);

                // The single ContactId is wrapped in a one-element list because the validator
                // takes a list; the string names the field being checked. This check runs only
                // when criteria is non-null.
                validator2.ValidateNoAlternateVersionContactIds(new List<Interface.Foundation.Common.DomainId> { criteria.ContactId }, "ContactId");
            }

            // Implementation Code

            FindCoworkerConnectionsResponse result = FindConnections(criteria, returnOptions, page);

            // Store Logging/Validation History point
            base.LogPerformanceHistory();

            return result;
        }

        /// <summary>
        /// The search itself is unpaged. Grouping, sorting, paging, contact expansion and counting
        /// all work on the in-memory connection list, so the order of these steps decides what the
        /// caller sees.
        /// </summary>
        private FindCoworkerConnectionsResponse FindConnections(
            CoworkerConnectionSearchCriteriaModel criteria,
            CoworkerConnectionReturnOptionsModel returnOptions,
            PagingOptionsModel page)
        {
            var response = new FindCoworkerConnectionsResponse();

            ISearchExpression expression = BuildSearchExpression(criteria);
            // All = true fetches every matching relationship. Relationships are grouped into
            // connections and sorted after the fetch, so paging at the database would split groups
            // and break the sort order. The caller's page is applied later to connections, not
            // relationships.
            RelationshipDirector.FindRelationshipsResult connectionResults = RequestContext.Directors.RelationshipDirector.FindRelationshipsAdvanced(
                                                                                                            new RelationshipAdvancedSearchModel(expression),
                                                                                                            new RelationshipAdvancedSearchOptionsModel(),
                                                                                                            ContactConnectionHelper.BuildRelationshipReturnOptions<CoworkerConnectionReturnOptionsModel>(ContactConnectionHelper.FromCoworker, returnOptions),
                                                                                                            new PagingOptionsModel { All = true },
                                                                                                            null);

            // FromCoworker is the same mode passed to BuildRelationshipReturnOptions above, so the
            // fetch and the grouping are configured alike.
            var connectionHelper = new ContactConnectionHelper(ContactConnectionHelper.FromCoworker, connectionResults);

            var relationshipTranslator = new RelationshipDataTranslator();

            // Build list of connections
            List<CoworkerConnectionData> connections = connectionHelper.BuildConnections<CoworkerConnectionData>(
                returnOptions.IncludeRelationships,
                relationship => relationshipTranslator.TranslateToTransport(relationship),
                (connection, relationship) => AddRelationship(connection, relationship));

            // Apply Sort
            ContactConnectionHelper.Sort(connections, returnOptions.SortContext);

            // If return results are requested
            if (returnOptions.IncludeQueryResults.Value)
            {
                // Apply paging rules to relationships (setting HasNextPage)
                response.Connections = page.PageItems(connections, out bool hasNextPage);
                // Paging happens after sorting, so each page is a slice of the fully sorted list
                // and hasNextPage refers to that list.
                response.HasNextPage = hasNextPage;

                // Add Contact information if necessary.
                if (returnOptions.IncludeContacts)
                {
                    var contactTranslator = new ContactDataTranslator();

                    // Contacts are built from response.Connections, the current page only.
                    // Contacts for connections on other pages are not returned.
                    response.Contacts = connectionHelper.BuildContacts(
                        response.Connections,
                        transport =>
                        {
                            return contactTranslator.TranslateToTransport(transport);
                        });
                }
            }

            // Add count if necessary.
            if (returnOptions.IncludeTotalCount.GetValueOrDefault() == true)
            {
                // TotalCount counts the full sorted list, not the page. For example, 25
                // connections read a page at a time still report 25. It is filled in even when
                // IncludeQueryResults is false.
                response.TotalCount = connections.Count;
            }

            return response;
        }

        /// <summary>
        /// Passed to BuildConnections as the callback that attaches one translated relationship to
        /// its connection. The list is created on first use, so a connection that never receives a
        /// relationship keeps Relationships null.
        /// </summary>
        private static void AddRelationship(CoworkerConnectionData connection, RelationshipData relationship)
        {
            if (connection.Relationships == null)
            {
                connection.Relationships = new List<RelationshipData>();
            }

            connection.Relationships.Add(relationship);
        }

        /// <summary>
        /// Builds the relationship filter for one contact. It needs a database lookup first,
        /// because the filter depends on whether that contact is a company or a person.
        /// </summary>
        private ISearchExpression BuildSearchExpression(CoworkerConnectionSearchCriteriaModel criteria)
        {
            bool contactIsCompany = false;
            // The contact is read by its listing id. An empty table means the id does not exist.
            FirmContactDataSet.FirmContactDataTable contact = RequestContext.Controllers.GetFirmContactController().GetByListingId(criteria.ContactId);

            if (contact.Count == 0)
            {
                // The error names the request path SearchCriteria.ContactId so the caller can see
                // which input was not found.
                InputIdNotFoundInDatabaseException.Throw("SearchCriteria.ContactId", criteria.ContactId.ToString());
            }

            // Only a contact whose entity type is Corporate is treated as a company; any other
            // entity type takes the person branch below.
            contactIsCompany = contact[0].ContactEntityType == ContactEntityTypeIndicator.Corporate;

            // Build the search criteria for relationships
            List<Interface.Foundation.Common.DomainId> personnelFolderIds = ContactConnectionHelper.FindPersonnelFolderIds(RequestContext);

            // The final expression ANDs four conditions. The contact folder must be one of the
            // personnel folders. The related contact must match the restriction chosen below. The
            // relationship's own contact must not be the current user. The relationship type must
            // not be KnownBy.
            var expressionCreator = new CompoundSearchExpressionCreator();

            var builder = new RelationshipSearchExpressionCreator();

            ISearchExpression contactRestriction = null;

            // For a company, every relationship whose related contact belongs to that company
            // (matched through CompanyId) is included. For a person, only relationships whose
            // related contact is that person are included.
            if (contactIsCompany == true)
            {
                contactRestriction = builder.RelatedContact.CompanyId.IsEqualTo(criteria.ContactId);
            }
            else
            {
                contactRestriction = builder.RelatedContact.Id.IsEqualTo(criteria.ContactId);
            }

            // "Known by" relationships are excluded.
            ISearchExpression relationshipSearchExpression = expressionCreator.AND(
                        builder.ContactFolderId.In(personnelFolderIds),
                        contactRestriction,
                        builder.Contact.Id.IsNotEqualTo(RequestContext.User.FirmContactId),
                        builder.RelationshipType.Id.IsNotEqualTo(InterActionConstants.RelationshipTypeId.KnownBy));

            return relationshipSearchExpression;
        }

        #endregion Methods

        #region Nested Classes

        /// <summary>
        /// Request body. SearchCriteria is marked required. ReturnOptions and PagingOptions may be
        /// omitted, and Execute supplies defaults for both.
        /// </summary>
        public class Parameters : BaseRequest
        {
            #region Properties

            [System.Runtime.Serialization.DataMember(IsRequired = true)]
            public CoworkerConnectionSearchCriteriaData SearchCriteria { get; set; }

            [System.Runtime.Serialization.DataMember(IsRequired = false)]
            public CoworkerConnectionReturnOptionsData ReturnOptions { get; set; }

            /// <summary>
            /// Optional parameter used for paging results. If not used all results will be returned.
            /// </summary>
            [System.Runtime.Serialization.DataMember(IsRequired = false)]
            public PageContextData PagingOptions { get; set; }

            #endregion Properties

            #region Methods

            /// <summary>
            /// Appends each of the three members under its own label, in declaration order.
            /// </summary>
            public override string ToString()
            {
                var stringBuilder = new StringBuilder();
                StringBuilderTools.Append(stringBuilder, this.SearchCriteria, "SearchCriteria");
                StringBuilderTools.Append(stringBuilder, this.ReturnOptions, "ReturnOptions");
                StringBuilderTools.Append(stringBuilder, this.PagingOptions, "PagingOptions");

                return stringBuilder.ToString();
            }

            #endregion Methods
        }

        #endregion Nested Classes
    }
}
