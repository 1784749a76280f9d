/*
 * Finds electronic address types. The request's search criteria are wrapped in a core model and
 * passed to the request's electronic address type director, and the returned models are translated
 * into the transport list set on the response.
 */
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class FindElectronicAddressTypesImpl : BaseServiceImpl,
        IServiceMethodTokenAndRequestImpl<FindElectronicAddressTypesImpl.Parameters,
            FindElectronicAddressTypesResponse>
    {
        public class Parameters : BaseRequest
        {
            public ElectronicAddressTypeSearchCriteriaData SearchCriteria { get; set; }
        }

        public FindElectronicAddressTypesResponse Execute(string token, Parameters request)
        {
            this.Initialize(token, request.RequestId);
            // The criteria go to the model constructor without a null check, so an absent
            // SearchCriteria reaches that constructor as null.
            var searchCriteria = new ElectronicAddressTypeSearchCriteriaModel(request.SearchCriteria);
            var response = new FindElectronicAddressTypesResponse();
            
            var director = RequestContext.Directors.ElectronicAddressTypeDirector;
            List<ElectronicAddressTypeModel> results = director.FindElectronicAddressTypes(searchCriteria);

            // The director's list is translated as a whole; no filtering or sorting happens here.
            response.ElectronicAddressTypes = ServerObjectTranslator.TranslateToTransportList(results);

            return response;
        }


    }
}
