/*
 * Returns the caller's watch-list preferences. Execute initializes with the token and request id,
 * validates the request, and wraps the search criteria in a core criteria object. It then asks the
 * watch-list director for matching preferences and translates the director's whole result into the
 * response.
 */
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class FindMyWatchListPreferencesImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindMyWatchListPreferencesImpl.Parameters, FindMyWatchListPreferencesResponse> 
    {
        #region Params

        public class Parameters : Transport.Requests.BaseRequest
        {
            public WatchListPreferencesSearchCriteriaData SearchCriteria { get; set; }
            public WatchListPreferencesReturnOptionsData ReturnOptions { get; set; }
        }
        #endregion


        #region Public Methods

        public FindMyWatchListPreferencesResponse Execute(string token, Parameters request)
        {
            var result = new FindMyWatchListPreferencesResponse();

            Initialize(token, request.RequestId);

            // Validation runs after Initialize and before the criteria object is built or the
            // director is called.
            var validator = new FindMyWatchListPreferencesTranslateValidator();
            validator.Validate(request);
            
            // Unlike the milestone searches, this method passes SearchCriteria to the constructor
            // without a null check.
            var criteria = new WatchListPreferencesSearchCriteria(request.SearchCriteria);

            var director = RequestContext.Directors.WatchListDirector;
             var response = director.FindMyWatchListPreferences(criteria);
            result.WatchListPreferencesData = ServerObjectTranslator.Translate(response);
            
            return result;
        }

        #endregion
    }
}
