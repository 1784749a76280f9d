/*
 * Finds folder classes. An optional Id in the search criteria is checked first, then the criteria
 * become a core model, the request's folder class director runs the search, and the results are
 * translated into the response's list.
 */
using System.Collections.Generic;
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
    public class FindFolderClassesImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindFolderClassesImpl.Parameters, FindFolderClassesResponse>
    {
        public class Parameters : BaseRequest
        {
            public FolderClassSearchCriteriaData SearchCriteria { get; set; }
        }

        public FindFolderClassesResponse Execute(string token, Parameters parameters)
        {
            Initialize(token, parameters.RequestId);
            var validator = new SimpleTranslateValidator();

            // Validation runs only when criteria are sent; Optional lets an absent Id pass, and
            // default(IdType) is given as the expected id type.
            if (parameters.SearchCriteria != null)
            {
                validator.ValidateDomainIdArgument(parameters.SearchCriteria.Id, "Id",
                                                        default(IdType),
                                                        Core.Validators.RequiredIndicator.Optional);
            }

            // Built after validation, so a model is made only from criteria whose Id went through
            // the check.
            FolderClassSearchCriteriaModel searchCriteria = null;
            if (parameters.SearchCriteria != null)
            {
                searchCriteria = new FolderClassSearchCriteriaModel(parameters.SearchCriteria);
            }

            var response = new FindFolderClassesResponse();
            response.FolderClasses = new List<FolderClassData>();
            // With no criteria, the director receives null.
            var folderClasses = RequestContext.Directors.FolderClassDirector.FindFolderClasses(searchCriteria);
            
            response.FolderClasses = ServerObjectTranslator.TranslateToTransportList(folderClasses);

            return response;
        }
    }
}
