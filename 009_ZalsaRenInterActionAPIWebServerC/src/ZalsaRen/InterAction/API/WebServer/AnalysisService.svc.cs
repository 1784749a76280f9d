using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.AnalysisService;
using ZalsaRen.InterAction.API.Transport.Requests;


namespace ZalsaRen.InterAction.API.WebServer
{
    public class AnalysisService : BaseService, IAnalysisService
    {

        /// <summary>
        /// The Find Client Analysis Statistics method will consolidate client statistics.
        /// </summary>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <returns>FindClientAnalysisStatisticsResponse</returns>
        public FindClientAnalysisStatisticsResponse FindClientAnalysisStatistics(ClientStatisticsSearchCriteriaData searchCriteria)
        {
            // Search criteria are passed on as received; validation and a null check happen only
            // inside the implementation.
            var parms = new FindClientAnalysisStatisticsImpl.Parameters { SearchCriteria = searchCriteria };

            var response = ExecuteRequestAndToken<FindClientAnalysisStatisticsImpl
                        , FindClientAnalysisStatisticsImpl.Parameters
                        , FindClientAnalysisStatisticsResponse>("FindClientAnalysisStatistics", parms);

            return response;
        }

        /// <summary>
        /// The Purge Client Analysis Statistics method will remove consolidated client statistics (Data removed should be prior to a given period.)
        /// </summary>
        /// <param name="deleteBeforeDateTime">The delete before date time.</param>
        /// <returns>PurgeClientAnalysisStatisticsResponse</returns>
        public PurgeClientAnalysisStatisticsResponse PurgeClientAnalysisStatistics(string deleteBeforeDateTime)
        {
            // The cutoff stays a string here; parsing and rejection of bad dates are left to the
            // implementation.
            var parms = new PurgeClientAnalysisStatisticsImpl.Parameters { DeleteBeforeDateTime = deleteBeforeDateTime };

            var response = ExecuteRequestAndToken<PurgeClientAnalysisStatisticsImpl
                        , PurgeClientAnalysisStatisticsImpl.Parameters
                        , PurgeClientAnalysisStatisticsResponse>("PurgeClientAnalysisStatistics", parms);

            return response;
        }

        /// <summary>
        /// The Initialize Client Analysis Statistics will allow pre-population of the analysis engine for a given set of users.
        /// </summary>
        /// <returns>InitializeClientAnalysisStatisticsResponse</returns>
        public InitializeClientAnalysisStatisticsResponse InitializeClientAnalysisStatistics()
        {
            // No input is needed; the session token from the base class identifies the caller.
            var parms = new InitializeClientAnalysisStatisticsImpl.Parameters { };

            var response = ExecuteRequestAndToken<InitializeClientAnalysisStatisticsImpl
                , InitializeClientAnalysisStatisticsImpl.Parameters
                , InitializeClientAnalysisStatisticsResponse>("InitializeClientAnalysisStatistics", parms);

            return response;
        }

    }
}
