/*
 * Fetches one electronic address type by reusing the type search with the caller's request,
 * accepting the result only when it holds exactly one entry. A successful search with no entries
 * raises an id-not-found error for ElectronicAddressTypeId, and several entries raise a
 * multiple-records error. A response that already carries an error code skips both checks.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class GetElectronicAddressTypeImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindElectronicAddressTypesImpl.Parameters, FindElectronicAddressTypesResponse>
    {
        public FindElectronicAddressTypesResponse Execute(string token, FindElectronicAddressTypesImpl.Parameters request)
        {
            FindElectronicAddressTypesImpl impl = new FindElectronicAddressTypesImpl();
            FindElectronicAddressTypesResponse response = impl.Execute(token, request);

            if (response.ErrorCode == (int)ErrorCode.NoError)
            {
                if (response.ElectronicAddressTypes.Count == 0)
                {
                    InputIdNotFoundInDatabaseException.Throw("ElectronicAddressTypeId", request.SearchCriteria.Id.ToString());
                }
                else if (response.ElectronicAddressTypes.Count > 1)
                {
                    throw new SimpleErrorCodeException(ErrorCode.MultipleRecordsMatchedNothingReturned);
                }
            }
            return response;
        }
    }
}
