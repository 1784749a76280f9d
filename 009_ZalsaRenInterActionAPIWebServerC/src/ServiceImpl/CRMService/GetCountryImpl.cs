/*
 * Fetches one country by running the country search with the caller's request and requiring a
 * single match. On a successful search, zero countries raise an id-not-found error naming
 * CountryId with the searched id, and more than one raises a multiple-records error. A search that
 * already failed is returned unchanged.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class GetCountryImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindCountriesImpl.Parameters, FindCountriesResponse>
    {
        public FindCountriesResponse Execute(string token, FindCountriesImpl.Parameters request)
        {
            FindCountriesImpl impl = new FindCountriesImpl();
            FindCountriesResponse response = impl.Execute(token, request);

            if (response.ErrorCode == (int)ErrorCode.NoError)
            {
                if (response.Countries.Count == 0)
                {
                    InputIdNotFoundInDatabaseException.Throw("CountryId", request.SearchCriteria.Id.ToString());
                }
                else if (response.Countries.Count > 1)
                {
                    throw new SimpleErrorCodeException(ErrorCode.MultipleRecordsMatchedNothingReturned);
                }
            }
            return response;
        }
    }
}
