/*
 * Fetches person titles in the same way suffixes are fetched. It initializes with the token and
 * request id, validates the request, builds a criteria model from SearchCriteria, calls the
 * person-title director, and returns the translated titles together with their sort order.
 */
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    using WebServer.CoreAdapter.Validators;

    public class FindPersonTitlesImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindPersonTitlesImpl.Parameters, FindPersonTitlesResponse>
    {
        #region Params

        public class Parameters : Transport.Requests.BaseRequest
        {
            public Transport.Requests.PersonTitleSearchCriteriaData SearchCriteria { get; set; }
        }
        #endregion

        #region Public Methods

        public FindPersonTitlesResponse Execute(string token, Parameters request)
        {
            Initialize(token, request.RequestId);

            var validator = new FindPersonTitlesTranslateValidator();
            validator.Validate(request);

            var response = new FindPersonTitlesResponse();

            // SearchCriteria is handed to the model constructor as it is; this method makes no
            // null check.
            var criteria = new PersonTitleSearchCriteriaModel(request.SearchCriteria);

            var director = RequestContext.Directors.PersonTitleDirector;

            var result = director.FindPersonTitles(criteria);
            response.Titles = ServerObjectTranslator.TranslateToTransportList(result.Titles);
            // The director's SortOrder becomes TitleDisplayOrder unchanged.
            response.TitleDisplayOrder = result.SortOrder;
            
            return response;
        }

        #endregion
    }
}
