/*
 * Returns the number of contact updates. After initializing the request context, Execute asks the
 * user contact controller for the count and returns it as TotalCount; no search parameters are
 * accepted.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ReservedCRMService
{
	using Transport.Objects;
	using Transport.Requests;
	using Transport.Responses;

	public class FindContactUpdatesImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindContactUpdatesImpl.Parameters, FindContactUpdatesResponse>
	{
		public FindContactUpdatesResponse Execute(string token, Parameters request)
		{
			this.Initialize(token, request.RequestId);
			var count = this.RequestContext.Controllers.GetUserContactController().FindContactUpdatesCount();

			var response = new FindContactUpdatesResponse
			               {
				               TotalCount = count
			               };

			return response;
		}

		/// <summary>
		/// This carries only the BaseRequest fields.
		/// </summary>
		public class Parameters : BaseRequest
		{
		}
	}
}
