/*
 * Fetches one activity type group by running the group search with the caller's request and
 * insisting on a single hit. When the search reports no error, zero groups raise an id-not-found
 * error naming the searched id, and two or more raise a multiple-records error. Otherwise the
 * search response is returned as is, including any error code it already carries.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.Core.Exceptions;
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class GetActivityTypeGroupImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindActivityTypeGroupsImpl.Parameters, FindActivityTypeGroupsResponse>
    {
        public FindActivityTypeGroupsResponse Execute(string token, FindActivityTypeGroupsImpl.Parameters request)
        {
            FindActivityTypeGroupsImpl impl = new FindActivityTypeGroupsImpl();
            FindActivityTypeGroupsResponse response = impl.Execute(token, request);

            if (response.ErrorCode == (int)ErrorCode.NoError)
            {
                if (response.ActivityTypeGroups.Count == 0)
                {
                    InputIdNotFoundInDatabaseException.Throw("ActivityId", request.SearchCriteria.Id.ToString());
                }
                else if (response.ActivityTypeGroups.Count > 1)
                {
                    throw new SimpleErrorCodeException(ErrorCode.MultipleRecordsMatchedNothingReturned);
                }
            }
            return response;
        }
    }
}
