/*
 * Finds location types. Optional search criteria become a core model, or null when absent; the
 * request's location type director searches, and the response is built inline from the translated
 * results.
 */
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class FindLocationTypesImpl :
        BaseServiceImpl,
        IServiceMethodTokenAndRequestImpl<FindLocationTypesImpl.Parameters,
            FindLocationTypesResponse>
    {
        public class Parameters : BaseRequest
        {
            public LocationTypeSearchCriteriaData SearchCriteria { get; set; }
        }

        public FindLocationTypesResponse Execute(string token, Parameters request)
        {
            this.Initialize(token, request.RequestId);

            // No validation runs here; the criteria are converted as sent.
            LocationTypeSearchCriteriaModel searchCriteria = null;
            if (request.SearchCriteria != null)
            {
                searchCriteria = new LocationTypeSearchCriteriaModel(request.SearchCriteria);
            }
            
            var director = RequestContext.Directors.LocationTypeDirector;
            var results = director.FindLocationTypes(searchCriteria);
            // The director's list is translated as a whole into the response's LocationTypes.
            return new FindLocationTypesResponse() { LocationTypes = ServerObjectTranslator.TranslateToTransportList(results) };
        }


    }
}
