using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    /// <summary>
    /// This service method allows the caller to find addresses by company id.
    /// </summary>
    public class FindAddressesImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindAddressesImpl.Parameters, FindAddressesResponse>
    {
        #region IServiceMethodTokenAndRequestImpl Members

        /// <summary>
        /// running the service method
        /// </summary>
        /// <param name="token"> API token identifying user </param>
        /// <param name="request">input data parameters</param>
        /// <returns> output data parameters</returns>
        public FindAddressesResponse Execute(string token, FindAddressesImpl.Parameters request)
        {
            // The response is created before Initialize, but nothing is written to it until the
            // director has returned.
            FindAddressesResponse response = new FindAddressesResponse();

            Initialize(token, request.RequestId);

            // Each core model stays null when its transport part is missing, and the director
            // receives that null.
            AddressSearchCriteriaModel criteria = null;

            if (request.SearchCriteriaData != null)
            {
                criteria = new AddressSearchCriteriaModel(request.SearchCriteriaData);
            }

            AddressReturnOptionsModel options = null;
            if (request.ReturnOptionsData != null)
            {
                options = new AddressReturnOptionsModel(request.ReturnOptionsData);
            }

            SortModel<Common.Enumeration.AddressSortFields> sort = null;
            // The sort comes from the return options, so a sort context can only be sent inside
            // them.
            if ((request.ReturnOptionsData != null) && (request.ReturnOptionsData.SortContext != null))
            {
                sort = new SortModel<Common.Enumeration.AddressSortFields>(request.ReturnOptionsData.SortContext);
            }

            // Paging is optional; with no paging data the director gets null.
            PagingOptionsModel paging = null;
            if (request.PagingOptionsData != null)
            {
                paging = new PagingOptionsModel(request.PagingOptionsData);
            }

            var addressDirector = RequestContext.Directors.AddressDirector;
            var findAddressesResult = addressDirector.FindAddresses(criteria, options, sort, paging);

            if (findAddressesResult.Addresses != null)
            {
                response.Addresses = ServerObjectTranslator.TranslateToTransportList(findAddressesResult.Addresses);
            }

            // TotalCount is set only when the director produced one, so the response keeps its own
            // default otherwise.
            if (findAddressesResult.TotalCount.HasValue)
            {
                response.TotalCount = findAddressesResult.TotalCount;
            }

            // The mailing address is returned as a separate object alongside the address list, and
            // is left unset when the director finds none.
            if (findAddressesResult.MailingAddress != null)
            {
                response.MailingAddress = ServerObjectTranslator.Translate(findAddressesResult.MailingAddress);
            }

            // HasNextPage is always copied, whether or not paging was requested.
            response.HasNextPage = findAddressesResult.HasNextPage;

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
            /// holds all the data options required for this search
            /// </summary>
            [DataMember()]
            public AddressSearchCriteriaData SearchCriteriaData { get; set; }

            /// <summary>
            /// holds all the return options options required for the search results
            /// </summary>
            [DataMember(IsRequired = false)]
            public AddressReturnOptionsData ReturnOptionsData { get; set; }

            /// <summary>
            /// holds all the sorting and paging options required for the search results
            /// </summary>
            [DataMember(IsRequired = false)]
            public PageContextData PagingOptionsData { get; set; }
        }
        #endregion
    }
}
