using System.Collections.Generic;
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
    public class FindProjectFieldDefinitionsImpl : BaseServiceImpl,
         IServiceMethodTokenAndRequestImpl<FindProjectFieldDefinitionsImpl.Parameters, FindProjectFieldDefinitionsResponse>
    {
        /// <summary>
        /// Implements the service method
        /// </summary>
        /// <param name="token">The authentication token (blank valid for anonymous)</param>
        /// <param name="request">The request parameters</param>
        /// <returns>Response object</returns>
        /// <exception cref="ArgumentCheckException">With embedded server exception noting problem</exception>
        /// <exception cref="BaseAPIFaultException">With embedded server exception noting problem</exception>
        public FindProjectFieldDefinitionsResponse Execute(
            string token,
            Parameters request)
        {
            // The response and its empty list are built before Initialize, but they are
            // overwritten with the translated result at the end.
            FindProjectFieldDefinitionsResponse response = new FindProjectFieldDefinitionsResponse();
            response.ProjectFieldDefinitions = new List<ProjectFieldDefinitionData>();

            Initialize(token, request.RequestId);

            FindProjectFieldDefinitionsValidator validator = new FindProjectFieldDefinitionsValidator();
            // The validator's checks on SearchCriteria come before the criteria are passed
            // unchanged to the director below.
            validator.Validate(request);

            var projectFieldDirector = RequestContext.Directors.ProjectFieldDirector;
            var projectFieldDefinitions = 
                projectFieldDirector.FindProjectFieldDefinitions(request.SearchCriteria);
            // This assignment replaces the empty list set at the start with the director's
            // results.
            response.ProjectFieldDefinitions = 
                ServerObjectTranslator.TranslateToTransportList(projectFieldDefinitions);
		    
            return response;
        }

        /// <summary>
        /// Method parameters
        /// </summary>
        public class Parameters : BaseRequest
        {
            public ProjectFieldDefinitionSearchCriteriaData SearchCriteria { get; set; }
        }
    }
}
