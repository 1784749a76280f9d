/*
 * Deletes client analysis statistics older than a cutoff supplied as text. The request is
 * initialized, and the cutoff is parsed into a GlobalDateTime. The director's purge runs only when
 * that parse succeeds.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.AnalysisService
{
    using Interface.Foundation.Common;
    using Core;
    using Core.Models;
    using Transport.Requests;
    using Transport.Responses;

	public class PurgeClientAnalysisStatisticsImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<PurgeClientAnalysisStatisticsImpl.Parameters, PurgeClientAnalysisStatisticsResponse>
	{
		public class Parameters : BaseRequest
		{
            public string DeleteBeforeDateTime { get; set; }
		}

        public PurgeClientAnalysisStatisticsResponse Execute(string token, PurgeClientAnalysisStatisticsImpl.Parameters request)
        {
            Initialize(token, request.RequestId);

            GlobalDateTime deleteBeforeDateTime = null;

            // If the cutoff cannot be parsed, the purge is skipped without an error. The same
            // empty response is returned either way, so the caller cannot tell whether anything
            // was deleted.
            if (GlobalDateTime.TryParse(request.DeleteBeforeDateTime, out deleteBeforeDateTime))
            {
                RequestContext.Directors.ClientAnalysisStatisticsDirector.PurgeClientStatistics(deleteBeforeDateTime);                
            }

            return new PurgeClientAnalysisStatisticsResponse();
        }
	}
}
