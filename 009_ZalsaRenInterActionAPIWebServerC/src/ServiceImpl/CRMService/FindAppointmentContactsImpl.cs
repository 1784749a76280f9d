/*
 * Serves a search for the contacts of appointments. After setup with the token and request id and
 * validation of the request, it builds a model from the required search criteria, plus optional
 * return options, paging and sort models. The sort context gets a separate check first. The
 * appointment contact director from RequestContext runs the search. A dedicated translator turns
 * the found contacts into transport objects, and the total count and next-page flag are copied
 * onto the response. Parameters is the ExecuteRequest data contract the input arrives in.
 */
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    /// <summary>
    /// This service method allows the caller to find Appointment contacts.
    /// </summary>
    public class FindAppointmentContactsImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindAppointmentContactsImpl.Parameters, FindAppointmentContactsResponse>
    {
        #region IServiceMethodTokenAndRequestImpl Members

        /// <summary>
        /// running the service method
        /// </summary>
        /// <param name="token"> API token identifying user </param>
        /// <param name="request">input data parameters</param>
        /// <returns> output data parameters</returns>
        public FindAppointmentContactsResponse Execute(string token, FindAppointmentContactsImpl.Parameters request)
        {
            FindAppointmentContactsResponse response = new FindAppointmentContactsResponse();

            Initialize(token, request.RequestId);

            var validator = new FindAppointmentContactsTranslateValidator();
            validator.Validate(request);

            var director = RequestContext.Directors.AppointmentContactDirector;

            // Built without a null check: SearchCriteria is marked required, and the request has
            // just been through the validator.
            Core.Models.AppointmentContactSearchCriteriaModel searchCriteria = new Core.Models.AppointmentContactSearchCriteriaModel(request.SearchCriteria);

            // Return options and paging stay null when the caller leaves them out.
            Core.Models.AppointmentContactReturnOptionsModel returnOptions = null;

            if (request.ReturnOptions != null)
            {
                returnOptions = new Core.Models.AppointmentContactReturnOptionsModel(request.ReturnOptions);
            }

            Core.Models.PagingOptionsModel pagingOptions = null;

            if (request.PagingOptions != null)
            {
                pagingOptions = new Core.Models.PagingOptionsModel(request.PagingOptions);
            }

            Core.Models.SortModel<ContactSortFields> sortContext = null;
            if ((request.ReturnOptions != null) && (request.ReturnOptions.SortContext != null))
            {
                // The sort context is checked by SimpleValidator against ContactSortFields before
                // a sort model is made from it; no other part of the request gets this call in
                // this method.
                new SimpleValidator(RequestContext).ValidateSortContext<ContactSortFields>(request.ReturnOptions.SortContext);
                sortContext = new Core.Models.SortModel<ContactSortFields>(request.ReturnOptions.SortContext);
            }

            // Arguments go in the order criteria, return options, paging, sort.
            var findResult = director.FindAppointmentContacts(searchCriteria, returnOptions, pagingOptions, sortContext);

            if (findResult.AppointmentContacts != null)
            {
                var translator = new AppointmentContactInformationDataTranslator();
                // The generic arguments name the core model and the transport type that the
                // translator maps between.
                response.AppointmentContacts = translator.TranslateToTransportList<Core.Models.AppointmentContactInformationModel, AppointmentContactInformationData>(findResult.AppointmentContacts);
            }

            // TotalCount is set only when the director reports one; otherwise the response keeps
            // its value from construction. HasNextPage below is copied in every case.
            if (findResult.TotalCount.HasValue)
            {
                response.TotalCount = findResult.TotalCount;
            }

            response.HasNextPage = findResult.HasNextPage;

            return response;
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
            public AppointmentContactSearchCriteriaData SearchCriteria { get; set; }

            /// <summary>
            /// holds all the return options required for the search results
            /// </summary>
            [DataMember(IsRequired = false)]
            public AppointmentContactReturnOptionsData ReturnOptions { get; set; }

            /// <summary>
            /// holds all the paging options required for the search results
            /// </summary>
            [DataMember(IsRequired = false)]
            public PageContextData PagingOptions { get; set; }
        }
        #endregion
    }
}
