/*
 * Serves a free-text contact search. Execute initializes the request context and turns the
 * transport criteria into a core model through TranslateCriteria, which parses enum strings and
 * locale ids and fills in a default firm scope. It then builds the optional return, sort and
 * paging models and calls the contact director. The response gets each matched contact with its
 * matched field names and relevance, plus the total count, search text, paging flag and any
 * additional field definitions. A performance history entry is logged before the response is
 * returned.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using ZalsaRen.InterAction.API.Common.Enumeration;
    using ZalsaRen.InterAction.API.Common.Enumeration.Data;
    using ZalsaRen.InterAction.API.Common.Logging;
    using ZalsaRen.InterAction.API.Core.Exceptions;
    using ZalsaRen.InterAction.API.Core.Models;
    using ZalsaRen.InterAction.API.Core.Translators;
    using ZalsaRen.InterAction.API.Core.Validators;
    using ZalsaRen.InterAction.API.Transport.Objects;
    using ZalsaRen.InterAction.API.Transport.Requests;
    using ZalsaRen.InterAction.API.Transport.Responses;
    using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object;
    using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

    /// <summary>
    ///  Returns the contacts that match the given search terms.
    /// </summary>
    public class FindContactsByTermsImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindContactsByTermsImpl.Parameters, FindContactsByTermsResponse>
    {
        /// <summary>
        /// Holds the criteria, return options and paging context; ToString lists them with labels
        /// in that order.
        /// </summary>
        public class Parameters : BaseRequest
        {
            public ContactSearchByTermsCriteriaData SearchCriteria { get; set; }
            public ContactReturnOptionsData ReturnOptions { get; set; }
            public PageContextData PagingOptions { get; set; }

            public override string ToString()
            {
                StringBuilder parameters = new StringBuilder();
                parameters.Append(SearchCriteria, "SearchCriteria");
                parameters.Append(ReturnOptions, "ReturnOptions");
                parameters.Append(PagingOptions, "PagingOptions");
                return parameters.ToString();
            }
        }

        /// <summary>
        /// No translate validator runs here; input checks happen in TranslateCriteria, which can
        /// end the request before the director is called.
        /// </summary>
        public FindContactsByTermsResponse Execute(string token, Parameters request)
        {
            FindContactsByTermsResponse response = new FindContactsByTermsResponse();
            Initialize(token, request.RequestId);

            var contactDirector = RequestContext.Directors.ContactDirector;

            var searchCriteria = TranslateCriteria(request.SearchCriteria);
            var returnOptions = request.ReturnOptions != null ? new ContactReturnOptionsModel(request.ReturnOptions) : null;
            // Sorting needs both ReturnOptions and its SortContext; if either is missing, the sort
            // model is null.
            var sortContext = request.ReturnOptions != null && request.ReturnOptions.SortContext != null ? new SortModel<ContactSortFields>(request.ReturnOptions.SortContext) : null;
            var pagingOptions = request.PagingOptions != null ? new PagingOptionsModel(request.PagingOptions) : null;

            var findResult = contactDirector.FindContactsByTerms(
                searchCriteria, returnOptions, pagingOptions, sortContext);

            // TotalCount and SearchText are copied as returned, without the null checks applied to
            // the contacts and field definitions.
            response.TotalCount = findResult.TotalCount;
            response.SearchText = findResult.SearchText;
            if (findResult.Contacts != null)
            {
                var contactTranslator = new ContactDataTranslator();
                // Each match becomes a MatchedContactData whose MatchedFields are the string forms
                // of its match field values; Select keeps the director's order of contacts and
                // fields.
                response.MatchedContacts = findResult.Contacts.Select(matchedContact =>
                    new MatchedContactData()
                        {
                            Contact = contactTranslator.TranslateToTransport(matchedContact.Contact),
                            MatchedFields = matchedContact.MatchFields.Select(matchField => matchField.ToString()).ToList(),
                            Relevance = matchedContact.Relevance
                        }).ToList();
            }
            response.HasNextPage = findResult.HasNextPage;
            // Additional field definitions are translated only when present, so the response field
            // stays unset otherwise.
            if (findResult.AdditionalFieldDefinitions != null)
            {
                response.AdditionalFieldDefinitions = ServerObjectTranslator.TranslateToTransportList(findResult.AdditionalFieldDefinitions);
            }

            // Reached only when every earlier step succeeded, so a failed request logs no
            // performance entry here.
            this.LogPerformanceHistory();
            return response;
        }

        /// <summary>
        /// Maps each criteria field to the core model: SearchTerms is copied as is, UserFirmScope
        /// and ContactEntityType are parsed from strings, LocaleIds are parsed one by one, and
        /// MLVCompatibleClient is copied.
        /// </summary>
        private static ContactSearchByTermsCriteriaModel TranslateCriteria(ContactSearchByTermsCriteriaData searchCriteria)
        {
            ContactSearchByTermsCriteriaModel ret = new ContactSearchByTermsCriteriaModel() { SearchTerms = searchCriteria.SearchTerms, };

            UserFirmScopeIndicator userFirmScope;
            // A null or empty scope falls back to FirmFilteredProfilePageNoInheritance; a
            // non-empty string that does not parse goes to
            // InvalidArgumentEnumeratedValueException.Throw with the field name UserFirmScope.
            if (!string.IsNullOrEmpty(searchCriteria.UserFirmScope))
            {
                if (new ExtensibleEnum<UserFirmScopeIndicator>(searchCriteria.UserFirmScope).TryParse(out userFirmScope))
                {
                    ret.UserFirmScope = userFirmScope;
                }
                else
                {
                    InvalidArgumentEnumeratedValueException.Throw("UserFirmScope", typeof(UserFirmScopeIndicator)); 
                }
            }
            else
            {
                ret.UserFirmScope = UserFirmScopeIndicator.FirmFilteredProfilePageNoInheritance;
            }

            ContactEntityTypeIndicator contactEntityType;
            // Unlike UserFirmScope, a null or empty entity type gets no default, so
            // ContactEntityType keeps the model's initial value.
            if (!string.IsNullOrEmpty(searchCriteria.ContactEntityType))
            {
                if (new ExtensibleEnum<ContactEntityTypeIndicator>(searchCriteria.ContactEntityType).TryParse(out contactEntityType))
                {
                    ret.ContactEntityType = contactEntityType;
                }
                else
                {
                    InvalidArgumentEnumeratedValueException.Throw("ContactEntityType", typeof(ContactEntityTypeIndicator));
                }
            }

            // A null list leaves LocaleIds unset, while an empty list yields an empty list; each
            // string goes through DomainId.Parse, and the input order is kept.
            if (searchCriteria.LocaleIds != null)
            {
                ret.LocaleIds = new List<Interface.Foundation.Common.DomainId>();

                foreach (var localeIdString in searchCriteria.LocaleIds)
                {
                    ret.LocaleIds.Add(Interface.Foundation.Common.DomainId.Parse(localeIdString));
                }
            }

            ret.MLVCompatibleClient = searchCriteria.MLVCompatibleClient;

            return ret;
        }
    }
}
