using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService
{
    /// <summary>
    /// Service implementation for an API operation
    /// </summary>
    public class DeleteProjectImpl : BaseServiceImpl,
        IServiceMethodTokenAndRequestImpl<DeleteProjectImpl.Parameters, DeleteProjectResponse>
    {
        /// <summary>
        /// Implements the service method
        /// </summary>
        /// <param name="token">The authentication token (blank valid for anonymous)</param>
        /// <param name="request">The request parameters</param>
        /// <returns>Response object</returns>
        /// <exception cref="ArgumentCheckException">With embedded server exception noting problem</exception>
        /// <exception cref="BaseAPIFaultException">With embedded server exception noting problem</exception>
        public DeleteProjectResponse Execute(
            string token,
            DeleteProjectImpl.Parameters request)
        {
            Initialize(token, request.RequestId);

            Core.Directors.ProjectDirector projectDirector = RequestContext.Directors.ProjectDirector;
            // ParseIdArgument is given the argument name "ProjectId" so a fault can name it; the
            // final true is passed the same way for every call.
            DomainId projectId = ParseIdArgument(request.ProjectId, "ProjectId", true);
            // Nothing here checks that the project exists before deletion; that is left to the
            // director.
            projectDirector.DeleteProject(projectId);

            return new DeleteProjectResponse();
        }

        /// <summary>
        /// Method parameters
        /// </summary>
        public class Parameters : BaseRequest
        {
            public string ProjectId { get; set; }
        }
    }
}
