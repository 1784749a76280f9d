/*
 * Saves forecast search criteria for the calling user. After the request is validated, the
 * transport criteria are translated into a model using the request context. The project forecast
 * director stores that model under the current user's id, and an empty response is returned.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService
{
    public class SaveMyProjectForecastSearchCriteriaImpl :
      BaseServiceImpl,
      IServiceMethodTokenAndRequestImpl<SaveMyProjectForecastSearchCriteriaImpl.Parameters, SaveMyProjectForecastSearchCriteriaResponse>
    {
        public SaveMyProjectForecastSearchCriteriaResponse Execute(string token, Parameters request)
        {
            Initialize(token, request.RequestId);

            SaveMyProjectForecastSearchCriteriaTranslateValidator validator = new SaveMyProjectForecastSearchCriteriaTranslateValidator();
            validator.Validate(request);

            var model = ServerObjectTranslator.Translate(RequestContext, request.ProjectForecastSearchCriteria);
            // This method stores criteria only under the id of the user in the request context.
            // The request itself has no user field.
            RequestContext.Directors.ProjectForecastDirector.SaveProjectForecastSearchCriteriaForUser(model, RequestContext.User.Id);

            return new SaveMyProjectForecastSearchCriteriaResponse();
        }

        public class Parameters : BaseRequest
        {
            public ProjectForecastSearchCriteriaData ProjectForecastSearchCriteria { get; set; }
        }
    }
}
