/*
 * Fetches one address by delegating to the address search and requiring exactly one match,
 * reporting none as an id-not-found error and several as a multiple-records error.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class GetAddressImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindAddressesImpl.Parameters, FindAddressesResponse>
    {
        public FindAddressesResponse Execute(string token, FindAddressesImpl.Parameters request)
        {
            FindAddressesImpl impl = new FindAddressesImpl();
            // Overwrites whatever return options the caller sent with a freshly constructed
            // object, so the single-address fetch always runs with those default options.
            request.ReturnOptionsData = new AddressReturnOptionsData();
            FindAddressesResponse response = impl.Execute(token, request);

            if (response.ErrorCode == (int)ErrorCode.NoError)
            {
                if (response.Addresses.Count == 0)
                {
                    // The address search names its criteria SearchCriteriaData, so the id is read
                    // from there.
                    InputIdNotFoundInDatabaseException.Throw("AddressId", request.SearchCriteriaData.Id.ToString());
                }
                else if (response.Addresses.Count > 1)
                {
                    throw new SimpleErrorCodeException(ErrorCode.MultipleRecordsMatchedNothingReturned);
                }
            }
            return response;
        }
    }
}
