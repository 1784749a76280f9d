/*
 * Fetches a single project constant by running the find handler and requiring exactly one match;
 * an error response from the find is returned unchanged.
 */
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService
{
    public class GetProjectConstantImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindProjectConstantsImpl.Parameters, FindProjectConstantsResponse>
	{
		public FindProjectConstantsResponse Execute(string token, FindProjectConstantsImpl.Parameters request)
		{
			// Call our find command
            FindProjectConstantsImpl find = new FindProjectConstantsImpl();
			FindProjectConstantsResponse response = find.Execute(token, request);

			if (response.ErrorCode == ErrorCode.NoError)
			{
				// No match throws an id-not-found error for the requested Id, and two or more
				// matches throw instead of returning any record.
				if (response.ProjectConstants.Count == 0)
				{
					InputIdNotFoundInDatabaseException.Throw("Id", request.SearchCriteria.Id.ToString());
				}
				else if (response.ProjectConstants.Count > 1)
				{
					throw new SimpleErrorCodeException(ErrorCode.MultipleRecordsMatchedNothingReturned);
				}
			}

			return response;
		}
	}
}
