using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService
{
    /// <summary>
    /// Service implementation for an API operation
    /// </summary>
    public class FindMyProjectForecastSearchCriteriaImpl : BaseServiceImpl,
        IServiceMethodTokenOnlyImpl<FindMyProjectForecastSearchCriteriaResponse>
    {
        /// <summary>
        /// Implements the service method
        /// </summary>
        /// <param name="token">The authentication token (blank valid for anonymous)</param>
        /// <returns>Response object</returns>
        /// <exception cref="ArgumentCheckException">With embedded server exception noting problem</exception>
        /// <exception cref="BaseAPIFaultException">With embedded server exception noting problem</exception>
        public FindMyProjectForecastSearchCriteriaResponse Execute(
                string token,
                string requestId)
        {
            // There is no request object here; the token and requestId are enough, and the user is
            // taken from the initialized context.
            Initialize(token, requestId);

            var response = new FindMyProjectForecastSearchCriteriaResponse();

            // The lookup is always scoped to RequestContext.User.Id, so a caller can only read
            // their own saved forecast criteria.
            ProjectForecastSearchCriteriaModel placeholderProjectForecastSearchCriteriaModel = 
                RequestContext.Directors.ProjectForecastDirector.FindProjectForecastSearchCriteriaForUser(
                    RequestContext.User.Id);

            // The model is translated with RequestContext available, and whatever the director
            // returns is passed back unchanged.
            response.ProjectForecastSearchCriteria =
                ServerObjectTranslator.TranslateToTransport(
                    RequestContext,
                    placeholderProjectForecastSearchCriteriaModel);

            return response;
        }
    }
}
