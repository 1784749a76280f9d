/*
 * Returns user default settings that match optional search criteria. After Initialize, any
 * criteria sent are wrapped in a UserDefaultSearchCriteriaModel and passed to the
 * UserDefaultDirector from RequestContext. The resulting models are translated into the response's
 * UserDefaults. No argument validation is done in this method.
 */
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.SystemService
{
    public class FindUserDefaultsImpl :
        BaseServiceImpl,
        IServiceMethodTokenAndRequestImpl<FindUserDefaultsImpl.Parameters, FindUserDefaultsResponse>
    {
        public FindUserDefaultsResponse Execute(string token, Parameters request)
        {
            FindUserDefaultsResponse response = new FindUserDefaultsResponse();

            Initialize(token, request.RequestId);


            // Prepare the search request
            UserDefaultSearchCriteriaModel modelSearch = null;
            // Without criteria, modelSearch stays null and the director receives null.
            if (request.SearchCriteria != null)
            {
                modelSearch = new UserDefaultSearchCriteriaModel(request.SearchCriteria);
            }

            UserDefaultDirector udDirector = RequestContext.Directors.UserDefaultDirector;
            // The director's IList result goes straight to the translator with no null check in
            // this method.
            IList<UserDefaultModel> settings = udDirector.FindUserDefaults(modelSearch);
                
            // Build the response
            response.UserDefaults = ServerObjectTranslator.TranslateToTransportList(settings);
            return response;
        }

        public class Parameters :
            BaseRequest
        {
            public UserDefaultSearchCriteriaData SearchCriteria
            {
                get;
                set;
            }
        }
    }
}
