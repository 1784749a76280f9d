/*
 * Runs a milestone-status search for a token-bearing request. It wraps the optional search
 * criteria in a core model, passes them to the milestone director, and translates the director's
 * statuses and total count into a transport response. Execute calls Initialize with the token and
 * request id before reaching the director through RequestContext. Anything the director leaves
 * null stays at its default in the response.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    using Core.Directors;
    using Core.Models.Milestones;
    using Core.Translators;
    using Transport.Responses;

    public class FindMilestoneStatusesImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindMilestoneStatusesImpl.Parameters, FindMilestoneStatusesResponse>
    {
        #region Params

        public class Parameters : Transport.Requests.BaseRequest
        {
            public Transport.Requests.MilestoneStatusSearchCriteriaData SearchCriteria { get; set; }
        }
        #endregion

        #region Public methods

        public FindMilestoneStatusesResponse Execute(string token, Parameters request)
        {
            var result = new FindMilestoneStatusesResponse();

            Initialize(token, request.RequestId);

            MilestoneStatusSearchCriteriaModel searchCriteriaModel = null;
            // A missing SearchCriteria leaves the model null, so the director receives null rather
            // than an empty criteria object.
            if (request.SearchCriteria != null)
            {
                searchCriteriaModel = new MilestoneStatusSearchCriteriaModel(request.SearchCriteria);
            }


            var director = RequestContext.Directors.MilestoneDirector;

            var response = director.FindMilestoneStatuses(searchCriteriaModel);

            if (response.MilestoneStatuses != null)
            {
                result.MilestoneStatuses = ServerObjectTranslator.Translate(response.MilestoneStatuses);
            }
            // TotalCount is nullable and is unwrapped with .Value only when it has a value.
            if (response.TotalCount != null)
            {
                result.TotalCount = response.TotalCount.Value;
            }

            return result;
        }


        #endregion

    }
}
