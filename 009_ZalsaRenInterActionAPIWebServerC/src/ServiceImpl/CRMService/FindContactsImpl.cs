/*
 * Serves a contact search request, choosing between a simple search on SearchCriteria and an
 * advanced search on AdvancedSearchCriteria. A request that sets both is rejected with an error
 * code. Each path first initialises the request context from the token and request id. It then
 * validates the request with its own validator, turns the transport objects into Core models and
 * passes them to the ContactDirector. The director's result is copied into a FindContactsResponse,
 * with contact lists translated back to transport objects, and performance history is logged; the
 * whole run is timed by PerformanceMeasure.
 */
using System;
using System.Linq;
using System.Text;
using Interface.Foundation.Common.PerformanceMeasure;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Models.AdvancedSearch;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class FindContactsImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindContactsImpl.Parameters, FindContactsResponse>
    {
        /// <summary>
        /// Primary method that configures 'our' context, deserializes the request, calls the request validator,
        /// creates a new Model and initializes it, asks the underlying Director layer to execute the request,
        /// and returns the result back to our caller.
        /// </summary>
        /// <param name="token">Security I-Net token that has our context</param>
        /// <param name="request">Parameters passed from the client, typically deserialized from a byte stream</param>
        /// <returns>A response instance that will be serialized into a byte array and sent back to our client</returns>
        public FindContactsResponse Execute(string token, Parameters request)
        {
            // Declared outside the lambda so the timed action below can assign it and the value
            // can be returned once PerformanceMeasure.Execute comes back.
            FindContactsResponse response = null;
            PerformanceMeasure.Execute("FindContactsImpl.Execute", "Execute(string, Parameters", ((Action)(() =>
            {
                // The two criteria kinds exclude each other: a request with both is rejected
                // before any context is initialised. A request with neither takes the simple path,
                // so the validator and ContactSearchCriteriaModel then receive a null
                // SearchCriteria.
                if (request.AdvancedSearchCriteria != null && request.SearchCriteria != null)
                {
                    throw new SimpleErrorCodeException(ErrorCode.WeCannotHaveBothAdvancedSearchCriteriaAndSearchCriteriaPopulated);
                }

                if (request.AdvancedSearchCriteria != null)
                {
                    // ExecuteAdvanced does its own initialisation, validation, translation and
                    // logging, so none of the simple-path steps below run for it.
                    response = ExecuteAdvanced(token, request);
                }
                else
                {
                    response = new FindContactsResponse();
                    // Initialize is called with the token and request id before RequestContext is
                    // read for the ContactDirector further down.
                    Initialize(token, request.RequestId);
                    var validator = new FindContactsTranslateValidator();
                    validator.Validate(request);
                    ContactDirector contactDirector = this.RequestContext.Directors.ContactDirector;
                    var searchCriteria = new ContactSearchCriteriaModel(request.SearchCriteria);
                    ContactReturnOptionsModel objReturnOptionsModel = null;
                    // Return options are optional; when absent the model stays null and is passed
                    // to the director as null.
                    if (request.ReturnOptions != null)
                    {
                        objReturnOptionsModel = new ContactReturnOptionsModel(request.ReturnOptions);
                    }

                    SortModel<ContactSortFields> sortContext = null;
                    // A sort is only built when ReturnOptions and its SortContext are both
                    // present; the null-conditional keeps a missing ReturnOptions from being
                    // dereferenced.
                    if (request.ReturnOptions?.SortContext != null)
                    {
                        sortContext = new SortModel<ContactSortFields>(request.ReturnOptions.SortContext);
                    }

                    PagingOptionsModel pagingOptions = null;
                    if (request.PagingOptions != null)
                    {
                        pagingOptions = new PagingOptionsModel(request.PagingOptions);
                    }
                    var results = contactDirector.FindContacts(searchCriteria, objReturnOptionsModel, pagingOptions, sortContext);

                    // TotalCount and HasNextPage are copied as given, while Contacts and
                    // AdditionalFieldDefinitions are only set when the director returned them and
                    // otherwise keep the response's defaults.
                    response.TotalCount = results.TotalCount;
                    if (results.Contacts != null)
                    {
                        // The simple path translates contacts with ContactDataTranslator, whereas
                        // the advanced path uses ServerObjectTranslator.
                        var translator = new ContactDataTranslator();
                        response.Contacts = translator.TranslateToTransportList<ContactModel, ContactData>(results.Contacts);
                    }
                    response.HasNextPage = results.HasNextPage;
                    if (results.AdditionalFieldDefinitions != null)
                    {
                        response.AdditionalFieldDefinitions = ServerObjectTranslator.TranslateToTransportList(results.AdditionalFieldDefinitions);
                    }
                    this.LogPerformanceHistory();
                }
            })), null);

            return response;
        }

        /// <summary>
        /// Advanced counterpart of the simple path in Execute. Execute only calls it when
        /// AdvancedSearchCriteria is not null, so its CompoundSearchExpressionData and
        /// ContactSearchOptionsData are read without a check.
        /// </summary>
        private FindContactsResponse ExecuteAdvanced(string token, Parameters request)
        {
            var response = new FindContactsResponse();
            this.Initialize(token, request.RequestId);
            FindContactsAdvancedTranslateValidator validator = new FindContactsAdvancedTranslateValidator();
            validator.Validate(request);
            var contactDirector = this.RequestContext.Directors.ContactDirector;
            var advancedSearchCriteria = new ContactAdvancedSearchModel(request.AdvancedSearchCriteria.CompoundSearchExpressionData);

            ContactReturnOptionsModel objReturnOptionsModel = null;
            if (request.ReturnOptions != null)
            {
                objReturnOptionsModel = new ContactReturnOptionsModel(request.ReturnOptions);
            }
            // Search options come from the advanced criteria object rather than from
            // ReturnOptions, and this model is always built.
            var advancedSearchOptions = new ContactAdvancedSearchOptionsModel(request.AdvancedSearchCriteria.ContactSearchOptionsData);

            PagingOptionsModel pagingOptions = null;
            if (request.PagingOptions != null)
            {
                pagingOptions = new PagingOptionsModel(request.PagingOptions);
            }
            SortModel<ContactSortFields> sortContext = null;
            if (request.ReturnOptions?.SortContext != null)
            {
                sortContext = new SortModel<ContactSortFields>(request.ReturnOptions.SortContext);
            }
            // The director receives the advanced criteria and search options ahead of the same
            // return, paging and sort models that the simple path passes.
            var results = contactDirector.FindContactsAdvanced(advancedSearchCriteria, advancedSearchOptions, objReturnOptionsModel, pagingOptions, sortContext);
            response.TotalCount = results.TotalCount;
            if (results.Contacts != null)
            {
                response.Contacts = ServerObjectTranslator.TranslateToTransportList(results.Contacts);
            }
            response.HasNextPage = results.HasNextPage;
            if (results.AdditionalFieldDefinitions != null)
            {
                response.AdditionalFieldDefinitions = ServerObjectTranslator.TranslateToTransportList(results.AdditionalFieldDefinitions);
            }

            this.LogPerformanceHistory();

            return response;
        }

        /// <summary>
        /// Request body for both search modes. SearchCriteria and AdvancedSearchCriteria must not
        /// both be set, while ReturnOptions and PagingOptions are shared by the two paths.
        /// </summary>
        public class Parameters : BaseRequest
        {
            public ContactSearchCriteriaData SearchCriteria { get; set; }
            public ContactAdvancedSearchCriteriaData AdvancedSearchCriteria { get; set; }
            public ContactReturnOptionsData ReturnOptions { get; set; }
            public PageContextData PagingOptions { get; set; }

            public override string ToString()
            {
                // Builds a text form from the four properties in declaration order, passing each
                // one its property name and BracketIndicator.DoNotLog through the Append
                // extension.
                var response = new StringBuilder();
                response.Append(this.SearchCriteria, nameof(this.SearchCriteria), BracketIndicator.DoNotLog);
                response.Append(this.AdvancedSearchCriteria, nameof(this.AdvancedSearchCriteria), BracketIndicator.DoNotLog);
                response.Append(this.ReturnOptions, nameof(this.ReturnOptions), BracketIndicator.DoNotLog);
                response.Append(this.PagingOptions, nameof(this.PagingOptions), BracketIndicator.DoNotLog);
                return response.ToString();
            }
        }
    }
}
