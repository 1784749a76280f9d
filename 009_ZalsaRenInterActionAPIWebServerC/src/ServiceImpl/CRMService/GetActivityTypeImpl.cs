/*
 * Fetches one activity type by delegating to the activity type search and counting what it found.
 * A successful search with no types raises an id-not-found error for ActivityTypeId, and more than
 * one raises a multiple-records error. Exactly one type is returned in the search's own response
 * type.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class GetActivityTypeImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindActivityTypesImpl.Parameters, FindActivityTypesResponse>
    {
        public FindActivityTypesResponse Execute(string token, FindActivityTypesImpl.Parameters request)
        {
            FindActivityTypesImpl impl = new FindActivityTypesImpl();
            FindActivityTypesResponse response = impl.Execute(token, request);

            if (response.ErrorCode == (int)ErrorCode.NoError)
            {
                if (response.ActivityTypes.Count == 0)
                {
                    InputIdNotFoundInDatabaseException.Throw("ActivityTypeId", request.SearchCriteria.Id.ToString());
                }
                else if (response.ActivityTypes.Count > 1)
                {
                    throw new SimpleErrorCodeException(ErrorCode.MultipleRecordsMatchedNothingReturned);
                }
            }
            return response;
        }
    }
}
