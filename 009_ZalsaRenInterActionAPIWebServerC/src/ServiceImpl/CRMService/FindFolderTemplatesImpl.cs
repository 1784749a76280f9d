/*
 * Finds folder templates. Optional search criteria become a core model, or null when absent; the
 * request's folder template director runs the search, and its results are translated into the
 * response.
 */
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class FindFolderTemplatesImpl :
        BaseServiceImpl,
        IServiceMethodTokenAndRequestImpl<FindFolderTemplatesImpl.Parameters, FindFolderTemplatesResponse>
    {
        public class Parameters : BaseRequest
        {
            public FolderTemplateSearchCriteriaData SearchCriteria { get; set; }
        }
        public FindFolderTemplatesResponse Execute(string token, Parameters request)
        {
            var response = new FindFolderTemplatesResponse();

            // Initialize comes before the director lookup, which reads RequestContext.
            Initialize(token, request.RequestId);

            FolderTemplateSearchCriteriaModel searchCriteria = null;
            if (request.SearchCriteria != null)
            {
                searchCriteria = new FolderTemplateSearchCriteriaModel(request.SearchCriteria);
            }

            var directory = RequestContext.Directors.FolderTemplateDirector;
            // With no criteria, the director receives null.
            var results = directory.FindFolderTemplates(searchCriteria);

            response.FolderTemplates = ServerObjectTranslator.TranslateToTransportList(results);
            return response;
        }
    }
}
