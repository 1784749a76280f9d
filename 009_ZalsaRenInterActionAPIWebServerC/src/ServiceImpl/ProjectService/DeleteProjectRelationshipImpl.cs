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
    public class DeleteProjectRelationshipImpl : BaseServiceImpl,
        IServiceMethodTokenAndRequestImpl<DeleteProjectRelationshipImpl.Parameters, DeleteProjectRelationshipResponse>
    {
        /// <summary>
        /// Implements the service method
        /// </summary>
        /// <param name="token">The authentication token (blank valid for anonymous)</param>
        /// <param name="request">The request parameters</param>
        /// <returns>Response object</returns>
        /// <exception cref="ArgumentCheckException">With embedded server exception noting problem</exception>
        /// <exception cref="BaseAPIFaultException">With embedded server exception noting problem</exception>
        public DeleteProjectRelationshipResponse Execute(
            string token,
            DeleteProjectRelationshipImpl.Parameters request)
        {
            Initialize(token, request.RequestId);

            DeleteProjectRelationshipTranslateValidator validator = new DeleteProjectRelationshipTranslateValidator();

            // The same relationship shape used for adding is validated and translated here, so the
            // director finds the link by its data and not by a single id.
            validator.Validate(request);

            ProjectRelationshipTranslator translator = new ProjectRelationshipTranslator();
            ProjectRelationshipModel projectRelationship = translator.TranslateToModel(request.ProjectRelationship);

            // As with adding, the empty response means success, and a failure shows up only as a
            // fault.
            RequestContext.Directors.ProjectRelationshipDirector.DeleteProjectRelationship(projectRelationship);

            return new DeleteProjectRelationshipResponse();
        }

        /// <summary>
        /// Method parameters
        /// </summary>
        public class Parameters : BaseRequest
        {
            public ProjectRelationshipData ProjectRelationship { get; set; }
        }
    }
}
