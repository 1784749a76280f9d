/*
 * Looks up locales through the locale director, optionally narrowed by search criteria, and
 * returns them translated into transport objects.
 */
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.Core.Translators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class FindLocalesImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<
        FindLocalesImpl.Parameters, FindLocalesResponse>
    {
        public class Parameters : BaseRequest
        {
            public LocaleSearchCriteriaData SearchCriteria { get; set; }
        }

        public FindLocalesResponse Execute(string token, Parameters request)
        {
            FindLocalesResponse response =
                new FindLocalesResponse();
            Initialize(token, request.RequestId);

            // Validate
            FindLocalesTranslateValidator translateValidator =
                new FindLocalesTranslateValidator();
            // The validator receives the whole request and runs before the criteria are converted
            // into a model.
            translateValidator.Validate(request);

            LocaleSearchCriteriaModel searchCriteria = null;
            // Without criteria, the director is called with null rather than with an empty
            // criteria model.
            if (request.SearchCriteria != null)
            {
                searchCriteria = new LocaleSearchCriteriaModel(request.SearchCriteria);
            }

            LocaleDirector localeDirector = RequestContext.Directors.LocaleDirector;
            var foundLocales = localeDirector.FindLocales(searchCriteria);

            // translate results
            response.Locales = ServerObjectTranslator.TranslateToTransportList(foundLocales);

            return response;
        }
    }
}
