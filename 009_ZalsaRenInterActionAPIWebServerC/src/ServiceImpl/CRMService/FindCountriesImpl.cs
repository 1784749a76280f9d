using System.Linq;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    /// <summary>
    /// Service entry for country lookup; every input is optional and there is no paging, only
    /// sorting.
    /// </summary>
    public class FindCountriesImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindCountriesImpl.Parameters, FindCountriesResponse>
    {
        /// <summary>
        /// Primary method that configures 'our' context, deserializes the request,
        /// creates a new Model and initializes it, asks the underlying Director layer to execute the request,
        /// and returns the result back to our caller.
        /// </summary>
        /// <param name="token">Security I-Net token that has our context</param>
        /// <param name="request">Parameters passed from the client, typically deserialized from a byte stream</param>
        /// <returns>A response instance that will be serialized into a byte array and sent back to our client</returns>
        public FindCountriesResponse Execute(string token, Parameters request)
        {
            FindCountriesResponse response = new FindCountriesResponse();
            // Context must be initialized before RequestContext is read for the director below.
            Initialize(token, request.RequestId);

            // A null search criteria model is passed on as null, which the director treats as a
            // request with no filter.
            CountrySearchCriteriaModel searchCriteriaModel = null;
            if (request.SearchCriteria != null)
            {
                searchCriteriaModel = new CountrySearchCriteriaModel(request.SearchCriteria);
            }
            CountryReturnOptionsModel returnOptionsModel = null;
            if (request.ReturnOptions != null)
            {
                returnOptionsModel = new CountryReturnOptionsModel(request.ReturnOptions);
            }

            SortModel<SimpleSortFields> sortContext = null;
            // The sort context is read only through ReturnOptions, so it is null whenever
            // ReturnOptions is null.
            if (request.ReturnOptions?.SortContext != null)
            {
                sortContext = new SortModel<SimpleSortFields>(request.ReturnOptions.SortContext);
            }

            CountryDirector contactDirector = RequestContext.Directors.CountryDirector;
            var results = contactDirector.FindCountries(searchCriteriaModel, returnOptionsModel, sortContext);

            if (results.Countries != null)
            {
                CountryTranslator translator = new CountryTranslator();
                response.Countries = translator.TranslateToTransportList<CountryModel, CountryData>(results.Countries);
            }
            // TotalCount is copied only when the director supplied one, so the response leaves it
            // unset otherwise.
            if (results.TotalCount.HasValue)
            {
                response.TotalCount = results.TotalCount;
            }
            return response;
        }

        public class Parameters : BaseRequest
        {            
            public CountryReturnOptionsData ReturnOptions { get; set; }
            public CountrySearchCriteriaData SearchCriteria { get; set; }
        }
    }
}
