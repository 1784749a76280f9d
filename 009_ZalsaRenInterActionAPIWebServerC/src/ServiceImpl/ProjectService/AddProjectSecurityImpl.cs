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
    public class AddProjectSecurityImpl : BaseServiceImpl,
        IServiceMethodTokenAndRequestImpl<AddProjectSecurityImpl.Parameters, AddProjectSecurityResponse>
    {
        /// <summary>
        /// Implements the service method
        /// </summary>
        /// <param name="token">The authentication token (blank valid for anonymous)</param>
        /// <param name="request">The request parameters</param>
        /// <returns>Response object</returns>
        /// <exception cref="ArgumentCheckException">With embedded server exception noting problem</exception>
        /// <exception cref="BaseAPIFaultException">With embedded server exception noting problem</exception>
        public AddProjectSecurityResponse Execute(
            string token,
            AddProjectSecurityImpl.Parameters request)
        {
            Initialize(token, request.RequestId);

            // This null check comes before validation because the validator is handed
            // ProjectSecurity itself and not the enclosing request.
            if (request.ProjectSecurity == null)
            {
                MissingArgumentException.Throw("ProjectSecurity");
            }

            var validator = new AddProjectSecurityTranslateValidator();
            // Only the security data is validated here; the request wrapper has already been
            // checked for null above.
            validator.Validate(request.ProjectSecurity);

            var projectSecurityTranslator = new ProjectSecurityTranslator();
            var projectSecurity = projectSecurityTranslator.TranslateToModel(request.ProjectSecurity);

            var response = new AddProjectSecurityResponse();
            var projectSecurityDirector = RequestContext.Directors.ProjectSecurityDirector;
            // The director returns the new record's id, which is turned into a string for the
            // transport response.
            response.Id = projectSecurityDirector.AddProjectSecurity(projectSecurity).ToString();

            return response;
        }

        /// <summary>
        /// Method parameters
        /// </summary>
        public class Parameters : BaseRequest
        {
            public ProjectSecurityData ProjectSecurity { get; set; }
        }
    }
}
