/*
 * Handles a request for client analysis statistics. It initializes the call from the token and
 * request id, then validates the request and fills in missing parameters. It wraps the search
 * criteria in a core model and asks the statistics director for matching records. Finally it
 * translates those records into the transport response.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.AnalysisService
{
    using System.Collections.Generic;
    using Core;
    using Core.Models;
    using Core.Translators;
    using Interface.Foundation.Common;
    using Validators;
    using Transport.Requests;
    using Transport.Responses;

	public class FindClientAnalysisStatisticsImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindClientAnalysisStatisticsImpl.Parameters, FindClientAnalysisStatisticsResponse>
	{
		public class Parameters : BaseRequest
		{
            public ClientStatisticsSearchCriteriaData SearchCriteria { get; set; }
		}

        public FindClientAnalysisStatisticsResponse Execute(string token, FindClientAnalysisStatisticsImpl.Parameters request)
        {
            FindClientAnalysisStatisticsResponse response = new FindClientAnalysisStatisticsResponse();

            Initialize(token, request.RequestId);

            FindClientAnalysisStatisticsValidator validator = new FindClientAnalysisStatisticsValidator();
            validator.Validate(request);
            // Defaults are filled in before the criteria model below is built from
            // request.SearchCriteria, so that model sees the completed values.
            validator.FillMissingParameters(request);

            ClientAnalysisStatisticsSearchCriteriaModel searchCriteria = new ClientAnalysisStatisticsSearchCriteriaModel(request.SearchCriteria);

            List<ClientAnalysisStatisticsModel> clientStatsModelList = RequestContext.Directors.ClientAnalysisStatisticsDirector.RetrieveClientAnalysisStatistics(searchCriteria);

            // Each model in the director's list is converted to its transport form, and the list
            // becomes the response's only payload.
            response.ClientAnalysisStatistics = ServerObjectTranslator.TranslateToTransportList(clientStatsModelList);

            return response;
        }
	}
}
