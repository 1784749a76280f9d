/*
 * Returns groups that match optional search criteria, along with a total count and users when the
 * search supplies them. The request is initialized from the token, and when criteria are sent
 * their Id is validated as an optional domain id. The criteria are then wrapped in a
 * GroupSearchCriteriaModel before GroupDirector.FindGroup runs. Each part of the FindResult is
 * copied to the response only when it is present.
 */
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.SystemService
{
    public class FindGroupsImpl : 
        BaseServiceImpl,
        IServiceMethodTokenAndRequestImpl<FindGroupsImpl.Parameters,FindGroupsResponse>
    {
        public FindGroupsResponse Execute(string token, Parameters parameters)
        {
            Initialize(token, parameters.RequestId);

            var validator = new SimpleTranslateValidator();
            // Validation and model building test the same null condition separately. Both are
            // skipped when no criteria are sent, which leaves searchCriteria null for the
            // director.
            if (parameters.SearchCriteria != null)
            {
                validator.ValidateDomainIdArgument(parameters.SearchCriteria.Id, "Id", default(Interface.Foundation.Common.DomainId.IdType), RequiredIndicator.Optional);
            }


            // Prepare the search request
            GroupSearchCriteriaModel searchCriteria = null;
            if (parameters.SearchCriteria != null)
            {
                searchCriteria = new GroupSearchCriteriaModel(parameters.SearchCriteria);
            }

            // Find the groups
            GroupDirector gd = RequestContext.Directors.GroupDirector;
            // Only the search model is supplied; the two trailing arguments are passed as null.
            GroupDirector.FindResult result = gd.FindGroup(searchCriteria, null, null);
            
            FindGroupsResponse response = new FindGroupsResponse();
            // Groups, TotalCount and Users are set independently. A part the director did not fill
            // leaves that response property unset rather than filling it with an empty value.
            if (result.Groups != null)
            {
                response.Groups = ServerObjectTranslator.TranslateToTransportList(result.Groups);                
            }
            if (result.TotalCount.HasValue)
            {
                response.TotalCount = result.TotalCount;
            }
            if(result.Users != null)
            {
                response.Users = ServerObjectTranslator.TranslateToTransportList(result.Users);
            }
            return response;
        }

        public class Parameters
            : BaseRequest
        {
            public GroupSearchCriteriaData SearchCriteria
            {
                get;
                set;
            }
        }
    }
}
