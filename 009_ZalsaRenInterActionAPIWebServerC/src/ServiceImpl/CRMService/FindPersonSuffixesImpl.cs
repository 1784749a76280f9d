/*
 * Fetches person suffixes. After Initialize and request validation, the search criteria are
 * wrapped in a core model and sent to the person-suffix director. The director's suffix list and
 * sort order are copied into the transport response.
 */
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    using WebServer.CoreAdapter.Validators;

    public class FindPersonSuffixesImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindPersonSuffixesImpl.Parameters, FindPersonSuffixesResponse>
    {
        #region Params

        public class Parameters : Transport.Requests.BaseRequest
        {
            public Transport.Requests.PersonSuffixSearchCriteriaData SearchCriteria { get; set; }
        }
        #endregion

        #region Public Methods

        public FindPersonSuffixesResponse Execute(string token, Parameters request)
        {
            Initialize(token, request.RequestId);

            var validator = new FindPersonSuffixesTranslateValidator();
            validator.Validate(request);

            // Here response is the outgoing transport object and result is the director's return
            // value, the reverse of the naming in the milestone lookups.
            var response = new FindPersonSuffixesResponse();

            var criteria = new PersonSuffixSearchCriteriaModel(request.SearchCriteria);

            var director = RequestContext.Directors.PersonSuffixDirector;

            var result = director.FindPersonSuffixes(criteria);

            response.Suffixes = ServerObjectTranslator.TranslateToTransportList(result.Suffixes);
            // The director's SortOrder is exposed to callers as SuffixDisplayOrder without
            // translation.
            response.SuffixDisplayOrder = result.SortOrder;

            return response;
        }

        #endregion
    }
}
