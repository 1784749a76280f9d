/*
 * Finds languages. An optional Id in the search criteria is validated, the criteria become a core
 * model or null, the request's language director searches, and the results are translated into the
 * response's list.
 */
using System.ServiceModel;
using static Interface.Foundation.Common.DomainId;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class FindLanguagesImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindLanguagesImpl.Parameters, FindLanguagesResponse>
    {
        public class Parameters : BaseRequest
        {
            public LanguageSearchCriteriaData SearchCriteria { get; set; }
        }

        public FindLanguagesResponse Execute(string token, Parameters request)
        {
            var response = new FindLanguagesResponse();
            Initialize(token, request.RequestId);
            var validator = new SimpleTranslateValidator();
            // Validation is skipped when no criteria are sent; Optional accepts a missing Id, and
            // default(IdType) is passed as the expected id type.
            if (request.SearchCriteria != null)
            {
                validator.ValidateDomainIdArgument(request.SearchCriteria.Id, "Id", default(IdType), Core.Validators.RequiredIndicator.Optional);
            }

            // Conversion follows validation, so the model is built only from criteria that were
            // checked.
            LanguageSearchCriteriaModel searchCriteria = null;
            if (request.SearchCriteria != null)
            {
                searchCriteria = new LanguageSearchCriteriaModel(request.SearchCriteria);
            }
            var director = this.RequestContext.Directors.LanguageDirector;
            var results = director.FindLanguages(searchCriteria);

           response.Languages = ServerObjectTranslator.TranslateToTransportList(results);
            return response;
        }
    }
}
