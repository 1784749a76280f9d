/*
 * Serves milestone-type searches in the same order as the other milestone lookups. It initializes
 * with the token and request id, builds an optional criteria model, calls the milestone director,
 * then translates the returned types and total count into the response. The nested Parameters
 * class, declared after Execute, carries the search criteria for the request.
 */
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models.Milestones;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class FindMilestoneTypesImpl : BaseServiceImpl,
        IServiceMethodTokenAndRequestImpl<FindMilestoneTypesImpl.Parameters, FindMilestoneTypesResponse>
    {
        #region Public Methods

        public FindMilestoneTypesResponse Execute(string token, Parameters request)
        {
            var result = new FindMilestoneTypesResponse();

            // Initialize reads request.RequestId, so a null request fails here with a
            // NullReferenceException before any lookup is made.
            Initialize(token, request.RequestId);

            MilestoneTypeSearchCriteriaModel searchCriteriaModel = null;
            if (request.SearchCriteria != null)
            {
                searchCriteriaModel = new MilestoneTypeSearchCriteriaModel(request.SearchCriteria);
            }

            var director = RequestContext.Directors.MilestoneDirector;
            var response = director.FindMilestoneTypes(searchCriteriaModel);

            // Null collections from the director are not translated, which leaves MilestoneTypes
            // unset in the response.
            if (response.MilestoneTypes != null)
            {
                result.MilestoneTypes = ServerObjectTranslator.Translate(response.MilestoneTypes);
            }
            if (response.TotalCount != null)
            {
                result.TotalCount = response.TotalCount.Value;
            }

            return result;
        }
        

        #endregion

        #region Params

        public class Parameters : Transport.Requests.BaseRequest
        {
            public Transport.Requests.MilestoneTypeSearchCriteriaData SearchCriteria { get; set; }
        }
        #endregion
    }
}
