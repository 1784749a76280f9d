/*
 * Returns the milestone objective types reported by the request's milestone director, which takes
 * no search input. The translated list and the total count are copied into the response only when
 * the result holds them.
 */
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class FindMilestoneObjectiveTypesImpl :
        BaseServiceImpl,
        IServiceMethodTokenAndRequestImpl<FindMilestoneObjectiveTypesImpl.Parameters,
            FindMilestoneObjectiveTypesResponse>
    {
        /// <summary>
        /// Carries only the fields of BaseRequest; there are no criteria to send.
        /// </summary>
        public class Parameters : BaseRequest
        {
        }

        public FindMilestoneObjectiveTypesResponse Execute(string token, Parameters request)
        {
            var response = new FindMilestoneObjectiveTypesResponse();

            this.Initialize(token, request.RequestId);
            var director = RequestContext.Directors.MilestoneDirector;
            Core.Directors.MilestoneDirector.FindMilestoneObjectiveTypeResult result = director.FindMilestoneObjectiveTypes();
            if (result.MilestoneObjectiveTypes != null)
            {
                response.MilestoneObjectiveTypes = ServerObjectTranslator.Translate(result.MilestoneObjectiveTypes);
            }
            // TotalCount is nullable in the result; its value is copied only when set, and
            // otherwise the response keeps its default.
            if (result.TotalCount != null)
            {
                response.TotalCount = result.TotalCount.Value;
            }
            return response;

        }
    }
}
