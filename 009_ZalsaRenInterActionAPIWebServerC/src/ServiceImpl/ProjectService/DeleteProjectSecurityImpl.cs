using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService
{
    /// <summary>
    /// Service implementation for an API operation
    /// </summary>
    public class DeleteProjectSecurityImpl : BaseServiceImpl,
        IServiceMethodTokenAndRequestImpl<DeleteProjectSecurityImpl.Parameters, DeleteProjectSecurityResponse>
    {
        /// <summary>
        /// Implements the service method
        /// </summary>
        /// <param name="token">The authentication token (blank valid for anonymous)</param>
        /// <param name="request">The request parameters</param>
        /// <returns>Response object</returns>
        /// <exception cref="ArgumentCheckException">With embedded server exception noting problem</exception>
        /// <exception cref="BaseAPIFaultException">With embedded server exception noting problem</exception>
        public DeleteProjectSecurityResponse Execute(
            string token,
            DeleteProjectSecurityImpl.Parameters request)
        {
            Initialize(token, request.RequestId);

            // A null Id gets a missing-argument fault, which is kept apart from the
            // invalid-argument fault raised for an Id that will not parse.
            if (request.Id == null)
            {
                MissingArgumentException.Throw("Id");
            }

        	DomainId id;
			// TryParse is used so that bad input raises InvalidArgumentException instead of a
			// parse exception; an empty string falls through to this branch, not the null check
			// above.
			if (!DomainId.TryParse(request.Id, out id))
			{
				InvalidArgumentException.Throw("Id");
			}

            // Deletion goes by the security record's own id, which is the id returned when that
            // record was added.
            RequestContext.Directors.ProjectSecurityDirector.DeleteProjectSecurityById(id);

            return new DeleteProjectSecurityResponse();
        }

        /// <summary>
        /// Method parameters
        /// </summary>
        public class Parameters : BaseRequest
        {
            public string Id { get; set; }
        }
    }
}
