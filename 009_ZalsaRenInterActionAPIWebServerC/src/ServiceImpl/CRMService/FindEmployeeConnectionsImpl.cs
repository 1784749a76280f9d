/*
 * Answers a request for the connections that the firm's people have with employees of one company.
 * Execute validates the request, puts defaults in place of missing return and paging options,
 * translates the inputs and checks the company id before it calls FindConnections. FindConnections
 * fetches every matching relationship unpaged and groups them into connections. It then splits
 * each connection's relationships into the current user's own and the coworkers', sorts the
 * connections and only then pages them. BuildSearchExpression filters on the company directly with
 * no contact lookup. Whether the current user's own relationships are excluded depends on the
 * requested connection type.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using ZalsaRen.InterAction.API.Common.AdvancedSearch;
    using ZalsaRen.InterAction.API.Common.Enumeration;
    using ZalsaRen.InterAction.API.Common;
    using ZalsaRen.InterAction.API.Common.Logging;
    using ZalsaRen.InterAction.API.Core.Controllers.Helpers;
    using ZalsaRen.InterAction.API.Core.Directors;
    using ZalsaRen.InterAction.API.Core.Models;
    using ZalsaRen.InterAction.API.Core.Models.AdvancedSearch;
    using ZalsaRen.InterAction.API.Core.Translators;
    using ZalsaRen.InterAction.API.Core.Validators;
    using ZalsaRen.InterAction.API.Transport.Objects;
    using ZalsaRen.InterAction.API.Transport.Requests;
    using ZalsaRen.InterAction.API.Transport.Responses;
    using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object;
    using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

    public class FindEmployeeConnectionsImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindEmployeeConnectionsImpl.Parameters, FindEmployeeConnectionsResponse>
    {
        #region Methods

        /// <summary>
        /// Same fixed order as the other connection services: context setup, transport validation,
        /// defaulting and translation, the alternate-version id check, the search, then the
        /// performance log entry.
        /// </summary>
        public FindEmployeeConnectionsResponse Execute(string token, Parameters request)
        {
            // Setup Context
            base.Initialize(token, request.RequestId);

            // Validate and translate requests to Model types
            var validator = new DynamicTranslateValidator();
            validator.ValidateTransport(request);

            var translator = new DynamicTranslator();

            // A missing ReturnOptions becomes a default data object, so translation and the
            // SortContext check below never dereference null.
            if (request.ReturnOptions == null)
            {
                request.ReturnOptions = new EmployeeConnectionsReturnOptionsData();
            }

            EmployeeConnectionsReturnOptionsModel returnOptions = translator.TranslateToModel<EmployeeConnectionsReturnOptionsModel>(request.ReturnOptions);

            // Translate Sort object to Model
            if (request.ReturnOptions.SortContext != null)
            {
                // SortContext is wrapped separately; when absent, the translated
                // returnOptions.SortContext is passed to Sort as is.
                returnOptions.SortContext = new SimpleSortModel(request.ReturnOptions.SortContext);
            }

            EmployeeConnectionsSearchCriteriaModel criteria;
            criteria = translator.TranslateToModel<EmployeeConnectionsSearchCriteriaModel>(request.SearchCriteria);

            PagingOptionsModel page;

            if (request.PagingOptions != null)
            {
                page = new PagingOptionsModel(request.PagingOptions);
            }
            else
            {
                page = new PagingOptionsModel();
            }

            // Completes the caller's paging options, or the default ones, from the request
            // context.
            page.FillInDefaultValues(RequestContext);

            if (criteria != null)
            {
                var validator2 = new SimpleValidator(RequestContext);

                // The company id is checked in a one-element list; the string names the field.
                // This runs only when criteria is non-null.
                validator2.ValidateNoAlternateVersionContactIds(new List<Interface.Foundation.Common.DomainId> { criteria.CompanyContactId }, "CompanyContactId");
            }

            // Implementation Code
            FindEmployeeConnectionsResponse result = FindConnections(criteria, returnOptions, page);

            // Store Logging/Validation History point
            base.LogPerformanceHistory();

            return result;
        }

        private FindEmployeeConnectionsResponse FindConnections(
            EmployeeConnectionsSearchCriteriaModel criteria,
            EmployeeConnectionsReturnOptionsModel returnOptions,
            PagingOptionsModel page)
        {
            var response = new FindEmployeeConnectionsResponse();

            ISearchExpression expression = BuildSearchExpression(criteria);
            // All = true fetches every matching relationship. Grouping into connections and
            // sorting must see the whole set before the caller's page is cut from the resulting
            // connection list.
            RelationshipDirector.FindRelationshipsResult connectionResults = RequestContext.Directors.RelationshipDirector.FindRelationshipsAdvanced(
                                                                                                            new RelationshipAdvancedSearchModel(expression),
                                                                                                            new RelationshipAdvancedSearchOptionsModel(),
                                                                                                            ContactConnectionHelper.BuildRelationshipReturnOptions<EmployeeConnectionsReturnOptionsModel>(ContactConnectionHelper.FromEmployee, returnOptions),
                                                                                                            new PagingOptionsModel { All = true },
                                                                                                            null);
            
            var connectionHelper = new ContactConnectionHelper(ContactConnectionHelper.FromEmployee, connectionResults);

            var relationshipTranslator = new RelationshipDataTranslator();

            // The current user's contact id is turned into a string once here and captured by the
            // callback below. The callback compares it with each relationship's string ContactId.
            string myContactId = RequestContext.User.FirmContactId.ToString();

            // Build list of connections
            List<EmployeeConnectionData> connections = connectionHelper.BuildConnections<EmployeeConnectionData>(
                returnOptions.IncludeRelationships,
                relationship => relationshipTranslator.TranslateToTransport(relationship),
                (connection, relationship) => AddEmployeeRelationship(myContactId, connection, relationship));

            // Apply Sort
            ContactConnectionHelper.Sort(connections, returnOptions.SortContext);

            // If return results are requested
            if (returnOptions.IncludeQueryResults.Value)
            {
                // Apply paging rules to relationships (setting HasNextPage)
                response.Connections = page.PageItems(connections, out bool hasNextPage);
                // Paging runs after sorting, so hasNextPage reflects the full sorted connection
                // list.
                response.HasNextPage = hasNextPage;

                // Add Contact information if necessary.
                if (returnOptions.IncludeContacts)
                {
                    var contactTranslator = new ContactDataTranslator();

                    // Contacts come only from the connections on the current page.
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
                // Counts all connections before paging, so it can exceed the number returned in
                // Connections. It is set even when query results are not requested.
                response.TotalCount = connections.Count;
            }

            return response;
        }

        /// <summary>
        /// Callback for BuildConnections. Both lists are created on the first call for a
        /// connection, so a connection that receives any relationship has two non-null lists, even
        /// if one stays empty.
        /// </summary>
        private static void AddEmployeeRelationship(string myContactId, EmployeeConnectionData connection, RelationshipData relationship)
        {
            if (connection.MyRelationships == null)
            {
                connection.MyRelationships = new List<RelationshipData>();
            }

            if (connection.CoworkerRelationships == null)
            {
                connection.CoworkerRelationships = new List<RelationshipData>();
            }

            // The comparison is ordinal string equality. A relationship whose ContactId string
            // equals the current user's FirmContactId string goes to MyRelationships; any other
            // goes to CoworkerRelationships.
            if (relationship.ContactId == myContactId)
            {
                connection.MyRelationships.Add(relationship);
            }
            else
            {
                connection.CoworkerRelationships.Add(relationship);
            }
        }

        /// <summary>
        /// Base filter: the contact folder is one of the personnel folders, the related contact's
        /// company is the requested company, and the relationship type is not KnownBy.
        /// </summary>
        private ISearchExpression BuildSearchExpression(EmployeeConnectionsSearchCriteriaModel criteria)
        {
            // Build the search criteria for relationship
            List<Interface.Foundation.Common.DomainId> personnelFolderIds = ContactConnectionHelper.FindPersonnelFolderIds(RequestContext);

            var expressionCreator = new CompoundSearchExpressionCreator();

            var builder = new RelationshipSearchExpressionCreator();

            ISearchExpression relationshipSearchExpression = expressionCreator.AND(
                        builder.ContactFolderId.In(personnelFolderIds),
                        builder.RelatedContact.CompanyId.IsEqualTo(criteria.CompanyContactId),
                        builder.RelationshipType.Id.IsNotEqualTo(InterActionConstants.RelationshipTypeId.KnownBy));

            // Unless trying to get just connections, should NOT include result of me
            if (criteria.ConnectionType != EmployeeConnectionType.Connections)
            {
                // For every connection type except Connections, the current user's own
                // relationships are removed by ANDing a further condition onto the base
                // expression. For Connections they stay in the result.
                relationshipSearchExpression = expressionCreator.AND(
                        relationshipSearchExpression,
                        builder.Contact.Id.IsNotEqualTo(RequestContext.User.FirmContactId));
            }

            return relationshipSearchExpression;
        }

        #endregion Methods

        #region Nested Classes

        /// <summary>
        /// Request body. SearchCriteria is marked required, while ReturnOptions and PagingOptions
        /// are optional and defaulted in Execute.
        /// </summary>
        public class Parameters : BaseRequest
        {
            #region Properties

            [System.Runtime.Serialization.DataMember(IsRequired = true)]
            public EmployeeConnectionsSearchCriteriaData SearchCriteria { get; set; }

            [System.Runtime.Serialization.DataMember(IsRequired = false)]
            public EmployeeConnectionsReturnOptionsData ReturnOptions { get; set; }

            /// <summary>
            /// Optional parameter used for paging results. If not used all results will be returned.
            /// </summary>
            [System.Runtime.Serialization.DataMember(IsRequired = false)]
            public PageContextData PagingOptions { get; set; }

            #endregion Properties

            #region Methods

            /// <summary>
            /// Appends SearchCriteria, ReturnOptions and PagingOptions, each under its label.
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
