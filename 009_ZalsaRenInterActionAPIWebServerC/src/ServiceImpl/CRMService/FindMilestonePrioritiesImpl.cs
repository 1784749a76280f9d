/*
 * Finds milestone priorities. Optional search criteria become a core model or null, and the
 * request's milestone director searches. Its result fills the response, with the translated
 * priorities and the total count each copied only when present.
 */
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models.Milestones;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class FindMilestonePrioritiesImpl :
        BaseServiceImpl,
        IServiceMethodTokenAndRequestImpl<FindMilestonePrioritiesImpl.Parameters,
            FindMilestonePrioritiesResponse>
    {
        public class Parameters : BaseRequest
        {
            public MilestonePrioritySearchCriteriaData SearchCriteria { get; set; }
        }

        public FindMilestonePrioritiesResponse Execute(string token, Parameters request)
        {
            var response = new FindMilestonePrioritiesResponse();

            this.Initialize(token, request.RequestId);

            MilestonePrioritySearchCriteriaModel searchCriteria = null;
            if (request.SearchCriteria != null)
            {
                searchCriteria = new MilestonePrioritySearchCriteriaModel(request.SearchCriteria);
            }

            // Priorities come from the same milestone director that returns the objective types.
            var priorityDirector = RequestContext.Directors.MilestoneDirector;
            MilestoneDirector.FindMilestonePriorityResult result = priorityDirector.FindMilestonePriorities(searchCriteria);

            if (result.MilestonePriorities != null)
            {
                response.MilestonePriorities = ServerObjectTranslator.Translate(result.MilestonePriorities);
            }
            // A null count leaves the response's TotalCount at its default; a set value is
            // unwrapped before it is copied.
            if (result.TotalCount != null)
            {
                response.TotalCount = result.TotalCount.Value;
            }
            
            return response;

        }
    }
}
