/*
 * Returns version-specific startup operations that match optional search criteria. After
 * Initialize, any criteria sent become a VersionSpecificStartupOperationSearchCriteriaModel, and
 * the VersionChecksDirector from RequestContext searches with it. The operations in its FindResult
 * are translated into the response. No arguments are validated before the search.
 */
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.SystemService
{
    public class FindVersionSpecificStartupOperationsImpl : BaseServiceImpl,
        IServiceMethodTokenAndRequestImpl<FindVersionSpecificStartupOperationsImpl.Parameters, FindVersionSpecificStartupOperationsResponse>
    {
        public FindVersionSpecificStartupOperationsResponse Execute(string token, Parameters request)
        {
            FindVersionSpecificStartupOperationsResponse response = new FindVersionSpecificStartupOperationsResponse();

            Initialize(token, request.RequestId);
            // Prepare the search request
            VersionSpecificStartupOperationSearchCriteriaModel modelSearch = null;
            // Absent criteria leave modelSearch null, and the director is called with null.
            if (request.SearchCriteria != null)
            {
                modelSearch = new VersionSpecificStartupOperationSearchCriteriaModel(request.SearchCriteria);
            }

            VersionChecksDirector vcDirector = RequestContext.Directors.VersionCheckDirector;
            VersionChecksDirector.FindResult result = vcDirector.FindVersionSpecificStartupOperations(modelSearch);

            // When the result carries no operations list, the response property is left unset
            // instead of receiving an empty list.
            if (result.VersionSpecificStartupOperations != null)
            {
                response.VersionSpecificStartupOperations = ServerObjectTranslator.TranslateToTransportList(result.VersionSpecificStartupOperations);
            }

            return response;
       }

        public class Parameters :
            BaseRequest
        {
            public VersionSpecificStartupOperationSearchCriteriaData SearchCriteria
            {
                get;
                set;
            }
        }
    }
}
