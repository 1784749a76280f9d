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
    public class AddProjectImpl : BaseServiceImpl,
        IServiceMethodTokenAndRequestImpl<AddProjectImpl.Parameters, AddProjectResponse>
    {
        /// <summary>
        /// Implements the service method
        /// </summary>
        /// <param name="token">The authentication token (blank valid for anonymous)</param>
        /// <param name="request">The request parameters</param>
        /// <returns>Response object</returns>
        /// <exception cref="ArgumentCheckException">With embedded server exception noting problem</exception>
        /// <exception cref="BaseAPIFaultException">With embedded server exception noting problem</exception>
        public AddProjectResponse Execute(
            string token,
            AddProjectImpl.Parameters request)
        {
            // Initialize must come first, because the translator and the director below both
            // depend on RequestContext.
            Initialize(token, request.RequestId);

            AddProjectTranslateValidator validator = new AddProjectTranslateValidator();

            // Validation happens before translation, so the translator only ever sees a request
            // that has passed these checks.
            validator.Validate(request);

            ProjectTranslator translator = new ProjectTranslator();
            // The translator takes RequestContext, so context-dependent values are resolved while
            // the project data is turned into a model.
            ProjectModel project = translator.TranslateToModel(RequestContext, request.Project);

            Core.Directors.ProjectDirector projectDirector = RequestContext.Directors.ProjectDirector;
            projectDirector.AddProject(project);

            // The new id is read from the model after AddProject, so AddProject is expected to
            // fill in project.Id; if it stayed null, ToString would throw here.
            return new AddProjectResponse { Id = project.Id.ToString() };
        }

        /// <summary>
        /// Method parameters
        /// </summary>
        public class Parameters : BaseRequest
        {
            public ProjectData Project { get; set; }
        }
    }
}
