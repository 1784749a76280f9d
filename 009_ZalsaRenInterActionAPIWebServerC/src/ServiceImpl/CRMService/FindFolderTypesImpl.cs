/*
 * Finds folder types. An optional Id in the search criteria is validated, the criteria are turned
 * into a core model, the request's folder type director searches, and the response is built in one
 * step from the translated results.
 */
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
    public class FindFolderTypesImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindFolderTypesImpl.Parameters, FindFolderTypesResponse>
    {
        public class Parameters : BaseRequest
        {
            public FolderTypeSearchCriteriaData SearchCriteria { get; set; }
        }

        public FindFolderTypesResponse Execute(string token, Parameters request)
        {
            Initialize(token, request.RequestId);
            var validator = new SimpleTranslateValidator();

            // Only sent criteria are validated; the Optional indicator lets a missing Id through,
            // with default(IdType) as the expected id type.
            if (request.SearchCriteria != null)
            {
                validator.ValidateDomainIdArgument(request.SearchCriteria.Id, "Id",
                                                        default(IdType),
                                                        Core.Validators.RequiredIndicator.Optional);
            }

            // Built after validation, so a model is made only from criteria whose Id passed the
            // check; absent criteria stay null.
            FolderTypeSearchCriteriaModel searchCriteria = null;
            if (request.SearchCriteria != null)
            {
                searchCriteria = new FolderTypeSearchCriteriaModel(request.SearchCriteria);
            }

            var director = RequestContext.Directors.FolderTypeDirector;
            // A null criteria model is passed to the director as is.
            var results = director.FindFolderTypes(searchCriteria);

            return new FindFolderTypesResponse
            {
                FolderTypes = ServerObjectTranslator.TranslateToTransportList(results)
            };
            
        }
    }
}
