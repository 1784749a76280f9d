/*
 * Looks up milestone subtypes. Execute initializes with the token and request id, turns the
 * optional search criteria into a core model, asks the milestone director for matching subtypes,
 * and copies the translated subtypes and total count into the response.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    using Core.Directors;
    using Core.Models.Milestones;
    using Core.Translators;
    using Transport.Responses;

    public class FindMilestoneSubTypesImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindMilestoneSubTypesImpl.Parameters, FindMilestoneSubTypesResponse>
    {
        #region Params

        public class Parameters : Transport.Requests.BaseRequest
        {
            public Transport.Requests.MilestoneSubTypeSearchCriteriaData SearchCriteria { get; set; }
        }
        #endregion

        public FindMilestoneSubTypesResponse Execute(string token, Parameters request)
        {
            var result = new FindMilestoneSubTypesResponse();

            Initialize(token, request.RequestId);

            MilestoneSubTypeSearchCriteriaModel searchCriteriaModel = null;
            // Without criteria the director is called with null, so the director decides how an
            // unfiltered search behaves.
            if (request.SearchCriteria != null)
            {
                searchCriteriaModel = new MilestoneSubTypeSearchCriteriaModel(request.SearchCriteria);
            }


            var director = RequestContext.Directors.MilestoneDirector;
            var response = director.FindMilestoneSubTypes(searchCriteriaModel);

            if (response.MilestoneSubTypes != null)
            {
                result.MilestoneSubTypes = ServerObjectTranslator.Translate(response.MilestoneSubTypes);
            }
            // TotalCount is unwrapped with .Value only when present; otherwise the response keeps
            // its default count.
            if (response.TotalCount != null)
            {
                result.TotalCount = response.TotalCount.Value;
            }

            return result;
        }
    }
}
