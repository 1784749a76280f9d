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
    public class AddProjectRelationshipImpl : BaseServiceImpl,
        IServiceMethodTokenAndRequestImpl<AddProjectRelationshipImpl.Parameters, AddProjectRelationshipResponse>
    {
        /// <summary>
        /// Implements the service method
        /// </summary>
        /// <param name="token">The authentication token (blank valid for anonymous)</param>
        /// <param name="request">The request parameters</param>
        /// <returns>Response object</returns>
        /// <exception cref="ArgumentCheckException">With embedded server exception noting problem</exception>
        /// <exception cref="BaseAPIFaultException">With embedded server exception noting problem</exception>
        public AddProjectRelationshipResponse Execute(
            string token,
            AddProjectRelationshipImpl.Parameters request)
        {
            // RequestContext has to be initialized before the director is reached through it at
            // the end.
            Initialize(token, request.RequestId);

            AddProjectRelationshipTranslateValidator validator = new AddProjectRelationshipTranslateValidator();

            // The validator receives the whole request, so a missing ProjectRelationship should be
            // caught here, before the translator dereferences it.
            validator.Validate(request);

            ProjectRelationshipTranslator translator = new ProjectRelationshipTranslator();
            // This translator is built without RequestContext, unlike the project translator used
            // when adding a project.
            ProjectRelationshipModel projectRelationship = translator.TranslateToModel(request.ProjectRelationship);

            RequestContext.Directors.ProjectRelationshipDirector.AddProjectRelationship(projectRelationship);

            // The response is empty; callers only learn that the add succeeded because no fault
            // was thrown.
            return new AddProjectRelationshipResponse();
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
