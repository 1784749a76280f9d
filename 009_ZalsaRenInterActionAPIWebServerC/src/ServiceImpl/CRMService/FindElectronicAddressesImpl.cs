/*
 * Finds electronic addresses with optional criteria, return options, sorting and paging. Each
 * transport input becomes its core model only when present, and null is passed to the director
 * otherwise. The director's result is then copied into the response: the addresses, total count
 * and primary email only when the result holds them, and the next-page flag always.
 */
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class FindElectronicAddressesImpl : BaseServiceImpl,
        IServiceMethodTokenAndRequestImpl<FindElectronicAddressesImpl.Parameters,
            FindElectronicAddressesResponse>
    {
        public class Parameters : BaseRequest
        {
            public ElectronicAddressSearchCriteriaData SearchCriteria { get; set; }
            public ElectronicAddressReturnOptionsData ReturnOptions { get; set; }
            public PageContextData PagingOptionsData { get; set; }
        }

        public FindElectronicAddressesResponse Execute(string token, Parameters request)
        {
            var response = new FindElectronicAddressesResponse();
            Initialize(token, request.RequestId);

            ElectronicAddressSearchCriteriaModel searchCriteria = null;
            if (request.SearchCriteria != null)
            {
                searchCriteria = new ElectronicAddressSearchCriteriaModel(request.SearchCriteria);
            }

            ElectronicAddressReturnOptionsModel returnOptions = null;
            if (request.ReturnOptions != null)
            {
                returnOptions = new ElectronicAddressReturnOptionsModel(request.ReturnOptions);
            }

            // Sorting depends on two levels of input: with no ReturnOptions, or with ReturnOptions
            // but no SortContext, no sort model is built.
            SortModel<Common.Enumeration.ElectronicAddressSortFields> sortContext = null;
            if (request.ReturnOptions != null && request.ReturnOptions.SortContext != null)
            {
                sortContext = new SortModel<Common.Enumeration.ElectronicAddressSortFields>(request.ReturnOptions.SortContext);
            }

            PagingOptionsModel pagingOptions = null;
            if (request.PagingOptionsData != null)
            {
                pagingOptions = new PagingOptionsModel(request.PagingOptionsData);
            }


            var directory = RequestContext.Directors.ElectronicAddressDirector;
            // Arguments go in the order criteria, return options, sort, paging; FindFoldersImpl
            // passes paging before sort.
            ElectronicAddressDirector.FindElectronicAddressesResult results = directory.FindElectronicAddresses(searchCriteria, returnOptions, sortContext, pagingOptions);

            //Process result
            if (results.ElectronicAddresses != null)
            {
                response.ElectronicAddresses = ServerObjectTranslator.TranslateToTransportList(results.ElectronicAddresses);
            }

            if (results.TotalCount != null)
            {
                response.TotalCount = results.TotalCount;
            }

            // The primary email is translated on its own, separately from the address list.
            if (results.PrimaryEmail != null)
            {
                response.PrimaryEmail = ServerObjectTranslator.Translate(results.PrimaryEmail);
            }
            // Copied even when the other result fields are null, so the flag always comes from the
            // director's result.
            response.HasNextPage = results.HasNextPage;

            return response;

        }


    }
}
