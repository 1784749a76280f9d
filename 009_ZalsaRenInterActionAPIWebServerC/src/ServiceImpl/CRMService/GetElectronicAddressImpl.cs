/*
 * Fetches one electronic address by delegating to the electronic address search and checking how
 * many came back. When the search reports no error, an empty list raises an id-not-found error
 * carrying the searched id, and two or more raise a multiple-records error. A single entry is
 * returned in the search's own response.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class GetElectronicAddressImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindElectronicAddressesImpl.Parameters, FindElectronicAddressesResponse>
    {
        public FindElectronicAddressesResponse Execute(string token, FindElectronicAddressesImpl.Parameters request)
        {
            FindElectronicAddressesImpl impl = new FindElectronicAddressesImpl();
            FindElectronicAddressesResponse response = impl.Execute(token, request);

            if (response.ErrorCode == (int)ErrorCode.NoError)
            {
                if (response.ElectronicAddresses.Count == 0)
                {
                    InputIdNotFoundInDatabaseException.Throw("CountryId", request.SearchCriteria.Id.ToString());
                }
                else if (response.ElectronicAddresses.Count > 1)
                {
                    throw new SimpleErrorCodeException(ErrorCode.MultipleRecordsMatchedNothingReturned);
                }
            }
            return response;
        }
    }
}
