/*
 * Runs a project forecast search. After validation, the transport search criteria are translated
 * into a model, and the optional server project search options are wrapped in an advanced-search
 * options model. The forecast director computes the forecast from both, and the result is
 * translated back into ProjectForecastData for the response.
 */
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using ZalsaRen.InterAction.API.Core.Directors;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService
{
    public class FindProjectForecastImpl : BaseServiceImpl,
        IServiceMethodTokenAndRequestImpl<FindProjectForecastImpl.Parameters, FindProjectForecastResponse>
    {
        public FindProjectForecastResponse Execute(
            string token,
            Parameters request)
        {
            Initialize(token, request.RequestId);

            FindProjectForecastTranslateValidator validator = new FindProjectForecastTranslateValidator();
            validator.Validate(request);

            var projectForecastDirector = RequestContext.Directors.ProjectForecastDirector;
            // The same SearchCriteria object is read again below for its server project search
            // options.
            var searchCriteriaModel = 
                ServerObjectTranslator.Translate(RequestContext, request.SearchCriteria);

            // When the caller sends no ServerProjectSearchOptions, a freshly constructed
            // ProjectAdvancedSearchOptionsData is used instead, so the options model constructor
            // always receives a non-null object.
            ProjectAdvancedSearchOptionsData serverProjectSearchOptions = 
                request.SearchCriteria.ServerProjectSearchOptions ?? new ProjectAdvancedSearchOptionsData();

            var projectSearchOptionsModel = new Core.Models.AdvancedSearch.ProjectAdvancedSearchOptionsModel(
                serverProjectSearchOptions);

            // The director receives the translated criteria model and the options model together
            // in one call.
            var projectForecast = projectForecastDirector.FindProjectForecast(searchCriteriaModel, projectSearchOptionsModel);

            ProjectForecastData projectData = ServerObjectTranslator.Translate(RequestContext, projectForecast);

            return new FindProjectForecastResponse { ProjectForecast = projectData };
        }


        public class Parameters : BaseRequest
        {
            public ProjectForecastSearchCriteriaData SearchCriteria { get; set; }

            public ProjectForecastReturnOptionsData ReturnOptions { get; set; }
        }
    }
}
