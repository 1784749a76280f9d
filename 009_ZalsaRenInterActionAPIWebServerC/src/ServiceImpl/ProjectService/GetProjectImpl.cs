/*
 * Fetches a single project by running the find handler and requiring exactly one match; an error
 * response from the find is returned unchanged.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService
{
	public class GetProjectImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindProjectsImpl.Parameters, FindProjectsResponse>
	{
		public FindProjectsResponse Execute(string token, FindProjectsImpl.Parameters request)
		{
			FindProjectsImpl find = new FindProjectsImpl();
			FindProjectsResponse response = find.Execute(token, request);

			if (response.ErrorCode == ErrorCode.NoError)
			{
				// An empty result is ambiguous, so the controller is asked whether the id exists.
				// If it does, the caller lacks access rights; if not, the id is reported as not
				// found.
				if (response.Projects.Count == 0)
				{
					// if the project doesn't exist then throw an invalid id error
					// if it does exist, then the user doesn't have permission to view it
					var controller = find.RequestContext.Controllers.GetProjectController();

					// The controller comes from the find handler's context, since this instance
					// sets up none itself.
					if (controller.DoesProjectExist(DomainId.Parse(request.SearchCriteria.Id)))
					{
						throw new SimpleErrorCodeException(ErrorCode.InsufficientSecurityProjectAccessRights);
					}
					else
					{
						InputIdNotFoundInDatabaseException.Throw("ProjectId", request.SearchCriteria.Id.ToString());
					}
				}
				else if (response.Projects.Count > 1)
				{
					throw new SimpleErrorCodeException(ErrorCode.MultipleRecordsMatchedNothingReturned);
				}
			}

			return response;
		}
	}
}
