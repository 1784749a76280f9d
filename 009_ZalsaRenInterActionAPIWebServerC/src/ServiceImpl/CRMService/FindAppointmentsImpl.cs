/*
 * Serves an appointment search in two forms, chosen by which criteria the request fills in. A
 * request with AdvancedSearchCriteria goes to ExecuteAdvanced, which builds an expression model
 * and a search options model from it; any other request goes to ExecuteSimple, which builds a
 * model from SearchCriteria. Both paths set up with the token and request id, run their own
 * validator, and turn optional return options, paging and sort context into core models. Each then
 * calls an appointment director and translates the appointments, projects and originators (and
 * owners on the simple path) back to transport objects. A request with both kinds of criteria is
 * rejected.
 */
using System.Linq;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Models.AdvancedSearch;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    /// <summary>
    /// This service method allows the caller to find Appointments.
    /// </summary>
    public class FindAppointmentsImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindAppointmentsImpl.Parameters, FindAppointmentsResponse>
    {
        #region IServiceMethodTokenAndRequestImpl Members

        /// <summary>
        /// running the service method
        /// </summary>
        /// <param name="token"> API token identifying user </param>
        /// <param name="request">input data parameters</param>
        /// <returns> output data parameters</returns>
        public FindAppointmentsResponse Execute(string token, FindAppointmentsImpl.Parameters request)
        {
            // Both kinds of criteria together raise SimpleErrorCodeException before Initialize or
            // any validator runs.
            if (request.AdvancedSearchCriteria != null && request.SearchCriteria != null)
            {
                throw new SimpleErrorCodeException(Common.ErrorCode.WeCannotHaveBothAdvancedSearchCriteriaAndSearchCriteriaPopulated);
            }

            // The advanced form is used whenever its criteria are present; a request with neither
            // kind falls through to ExecuteSimple.
            if (request.AdvancedSearchCriteria != null)
            {
                return ExecuteAdvanced(token, request);
            }
            else
            {
                return ExecuteSimple(token, request);
            }
        }

        /// <summary>
        /// Criteria-based search. It starts with the same two checks as Execute, so a request with
        /// both criteria kinds is rejected and one with advanced criteria is routed on, just as in
        /// Execute.
        /// </summary>
        private FindAppointmentsResponse ExecuteSimple(string token, FindAppointmentsImpl.Parameters request)
        {
            if (request.AdvancedSearchCriteria != null && request.SearchCriteria != null)
            {
                throw new SimpleErrorCodeException(Common.ErrorCode.WeCannotHaveBothAdvancedSearchCriteriaAndSearchCriteriaPopulated);
            }

            if (request.AdvancedSearchCriteria != null)
            {
                return ExecuteAdvanced(token, request);
            }

            FindAppointmentsResponse response = new FindAppointmentsResponse();

            // Initialize runs once the request is known to take this path, and before
            // RequestContext supplies the director.
            Initialize(token, request.RequestId);

            var validator = new FindAppointmentsTranslateValidator();
            validator.Validate(request);

            var director = RequestContext.Directors.AppointmentDirector;

            // Built without a null check; the validator has already seen the request.
            Core.Models.AppointmentSearchCriteriaModel searchCriteria = new Core.Models.AppointmentSearchCriteriaModel(request.SearchCriteria);

            Core.Models.AppointmentReturnOptionsModel returnOptions = null;

            if (request.ReturnOptions != null)
            {
                returnOptions = new Core.Models.AppointmentReturnOptionsModel(request.ReturnOptions);
            }

            Core.Models.SortModel<AppointmentSortFields> sortContext = null;
            if ((request.ReturnOptions != null) && (request.ReturnOptions.SortContext != null))
            {
                sortContext = new Core.Models.SortModel<AppointmentSortFields>(request.ReturnOptions.SortContext);
            }

            Core.Models.PagingOptionsModel pagingOptions = null;

            if (request.PagingOptions != null)
            {
                pagingOptions = new Core.Models.PagingOptionsModel(request.PagingOptions);
            }

            // returnOptions is non-null here because it was built under the same condition above.
            // A non-null IncludeTotalCount from the request is written onto the model, and a null
            // one leaves the model's own value.
            if (request.ReturnOptions != null)
            {
                if (request.ReturnOptions.IncludeTotalCount != null)
                    returnOptions.IncludeTotalCount = request.ReturnOptions.IncludeTotalCount;
            }


            // This director call takes sort before paging, the reverse of the advanced call below.
            var findResult = director.FindAppointments(searchCriteria, returnOptions, sortContext, pagingOptions);

            // Each part of the result is translated only when present; otherwise that response
            // field is left unset.
            if (findResult.Appointments != null)
                response.Appointments = Core.Translators.ServerObjectTranslator.Translate(findResult.Appointments);

            if (findResult.Projects != null)
            {
                response.Projects = Core.Translators.ServerObjectTranslator.Translate(findResult.Projects);
            }

            if (findResult.Originators != null)
                response.Originators = Core.Translators.ServerObjectTranslator.Translate(findResult.Originators);

            // Owners are filled in on this path; the advanced path copies appointments, projects
            // and originators only.
            if (findResult.Owners != null)
                response.Owners = Core.Translators.ServerObjectTranslator.Translate(findResult.Owners);

            // TotalCount is copied without a check, and the response's HasNextPage takes the
            // result's HasAnotherPage.
            response.TotalCount = findResult.TotalCount;
            response.HasNextPage = findResult.HasAnotherPage;

            return response;
        }

        /// <summary>
        /// Executes the advanced.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        public FindAppointmentsResponse ExecuteAdvanced(string token, FindAppointmentsImpl.Parameters request)
        {
            // Expects AdvancedSearchCriteria to be non-null, as Execute ensures; its two
            // sub-objects are read below only after the validator has run.
            Initialize(token, request.RequestId);

            var validator = new FindAppointmentsAdvancedTranslateValidator();
            validator.Validate(request);

            //Invoke the core model.
            var compoundExpression = new AppointmentAdvancedSearchModel(request.AdvancedSearchCriteria.CompoundSearchExpressionData);
            // The compound expression and the search options come from the two parts of
            // AdvancedSearchCriteria. Return options, paging and sort are built the same way as on
            // the simple path, each null when absent.
            var searchOptions = new AppointmentAdvancedSearchOptionsModel(request.AdvancedSearchCriteria.AppointmentSearchOptionsData);

            Core.Models.AppointmentReturnOptionsModel returnOptions = null;
            if (request.ReturnOptions != null)
            {
                returnOptions = new Core.Models.AppointmentReturnOptionsModel(request.ReturnOptions);
            }

            Core.Models.PagingOptionsModel pagingOptions = null;
            if (request.PagingOptions != null)
            {
                pagingOptions = new Core.Models.PagingOptionsModel(request.PagingOptions);
            }

            Core.Models.SortModel<AppointmentSortFields> sortContext = null;
            if ((request.ReturnOptions != null) && (request.ReturnOptions.SortContext != null))
            {
                sortContext = new Core.Models.SortModel<AppointmentSortFields>(request.ReturnOptions.SortContext);
            }

            // A new AppointmentDirector is built from RequestContext here, where the simple path
            // takes RequestContext.Directors.AppointmentDirector; RequestContext is read only
            // after Initialize above.
            AppointmentDirector director = new AppointmentDirector(RequestContext);
            // In this call paging comes before sort.
            var searchResults = director.FindAppointmentsAdvanced(compoundExpression, searchOptions, returnOptions, pagingOptions, sortContext);

            var resp = new FindAppointmentsResponse();
            // Same present-only copying as the simple path.
            if (searchResults.Appointments != null)
            {
                resp.Appointments = Core.Translators.ServerObjectTranslator.Translate(searchResults.Appointments);
            }

            if (searchResults.Projects != null)
            {
                resp.Projects = Core.Translators.ServerObjectTranslator.Translate(searchResults.Projects);
            }

            if (searchResults.Originators != null)
                resp.Originators = Core.Translators.ServerObjectTranslator.Translate(searchResults.Originators);

            // HasNextPage again comes from the result's HasAnotherPage.
            resp.TotalCount = searchResults.TotalCount;
            resp.HasNextPage = searchResults.HasAnotherPage;
            return resp;
        }

        #endregion

        #region Service Method Parameters

        /// <summary>
        /// the input data for the service method
        /// </summary>
        [DataContract(Namespace = Common.Namespace.PRODUCT, Name = "ExecuteRequest")]
        public class Parameters : BaseRequest
        {
            /// <summary>
            /// holds all the search criteria required for this search
            /// </summary>
            [DataMember(IsRequired = true)]
            public AppointmentSearchCriteriaData SearchCriteria { get; set; }

            /// <summary>
            /// holds all the return options required for the search results
            /// </summary>
            [DataMember(IsRequired = false)]
            public AppointmentReturnOptionsData ReturnOptions { get; set; }

            /// <summary>
            /// holds all the paging options required for the search results
            /// </summary>
            [DataMember(IsRequired = false)]
            public PageContextData PagingOptions { get; set; }

            /// <summary>
            /// holds all the advanced search Criteria required for this search
            /// </summary>
            [DataMember(IsRequired = false)]
            public AppointmentAdvancedSearchCriteriaData AdvancedSearchCriteria { get; set; }

            /// <summary>
            /// Returns a <see cref="System.String" /> that represents this instance.
            /// </summary>
            /// <returns>
            /// A <see cref="System.String" /> that represents this instance.
            /// </returns>
            public override string ToString()
            {
                // Lists the four request parts in a fixed order, each with a label; the advanced
                // criteria are labelled AdvancedSearchCriteriaData rather than with their property
                // name.
                var builder = new System.Text.StringBuilder();

                builder.Append(SearchCriteria, "SearchCriteria");
                builder.Append(AdvancedSearchCriteria, "AdvancedSearchCriteriaData");
                builder.Append(ReturnOptions, "ReturnOptions");
                builder.Append(PagingOptions, "PagingOptions");

                return builder.ToString();
            }
        }
        #endregion
    }
}
