/*
 * Fetches a single activity by id by reusing the activity search. A missing or empty id is
 * refused, the search then runs with the caller's request, and a successful result must hold
 * exactly one activity. No match is reported through the activity director's invalid-id error, and
 * two or more matches raise a multiple-records error. A response that already carries an error
 * code is returned without these checks.
 */
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.Common;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class GetActivityImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindActivitiesImpl.Parameters, FindActivitiesResponse>
    {
        public FindActivitiesResponse Execute(string token, FindActivitiesImpl.Parameters request)
        {
            if (string.IsNullOrEmpty(request.SearchCriteria.Id))
            {
                MissingArgumentException.Throw("Id");
            }
            FindActivitiesImpl impl = new FindActivitiesImpl();
            FindActivitiesResponse response = impl.Execute(token, request);

            if (response.ErrorCode == (int)ErrorCode.NoError)
            {
                if (response.Activities.Count == 0)
                {
                    impl.RequestContext.Directors.ActivityDirector.RaiseInvalidIdError(DomainId.Parse(request.SearchCriteria.Id));
                }
                else if (response.Activities.Count > 1)
                {
                    throw new SimpleErrorCodeException(ErrorCode.MultipleRecordsMatchedNothingReturned);
                }
            }
            return response;
        }
    }
}
