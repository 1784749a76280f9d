using System;
using System.Reflection;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.REST.Proxy
{
    /// <summary>
    /// Proxy for AnalysisService.svc, exposing client statistics operations.
    /// </summary>
    public class AnalysisProxy : ProxyBase<IAnalysisService>
    {
        private const string ServicePath = "AnalysisService.svc";

        public AnalysisProxy()
        {
            // GetCallingAssembly gives the assembly that called this constructor, so the version
            // sent for checking is the caller's, not this library's.
            ClientApiAssemblyVersion = Assembly.GetCallingAssembly().GetName().Version;
            // No base URI is supplied here, so ProxySettings must provide a default or the first
            // call fails when building the URI.
            Initialize(new ProxySettings { RelativeServiceUriPath = ServicePath });
        }

        /// <summary>
        /// Takes the server's base URI; the service file name is appended to it per call.
        /// </summary>
        public AnalysisProxy(string uri)
        {
            ClientApiAssemblyVersion = Assembly.GetCallingAssembly().GetName().Version;
            Initialize(new ProxySettings { ApiRestBaseUri = uri, RelativeServiceUriPath = ServicePath });
        }

        /// <summary>
        /// Returns the client statistics analysis data.
        /// </summary>
        /// <param name="connection">IaConnection connection object</param>
        /// <param name="searchCriteria">Search Criteria data</param>
        /// <returns>A FindClientAnalysisStatisticsResponse response object.</returns>

        public FindClientAnalysisStatisticsResponse RetrieveClientAnalysisStatistics(IConnection connection, ClientStatisticsSearchCriteriaData searchCriteria)
        {
            return InvokeRestService<FindClientAnalysisStatisticsResponse>(
                connection,
                () =>
                {
                    return m_RESTService.FindClientAnalysisStatistics(searchCriteria);
                }
            );
        }        

        /// <summary>
        /// Purges all client statistics records on or before the specified date.
        /// </summary>
        /// <param name="connection">IaConnection connection object</param>
        /// <param name="deleteBeforeDateTime">String that specifies the earliest date to include in the result.</param>
        /// <returns>A PurgeClientAnalysisStatisticsResponse response object.</returns>
        public PurgeClientAnalysisStatisticsResponse PurgeClientAnalysisStatistics(IConnection connection, string deleteBeforeDateTime)
        {
            // The date is passed through as a string with no parsing here, so its format is up to
            // the server.
            return InvokeRestService<PurgeClientAnalysisStatisticsResponse>(
                connection,
                () =>
                {
                    return m_RESTService.PurgeClientAnalysisStatistics(deleteBeforeDateTime);
                }
            );
        }

        /// <summary>
        /// creates and initialize the client analysis records on the CRM service database for the trailing 7 days for nonexisting analysis records.
        /// </summary>
        /// <param name="connection">IaConnection connection object</param>
        /// <returns>A InitializeClientAnalysisStatisticsResponse response object.</returns>
        public InitializeClientAnalysisStatisticsResponse InitializeClientAnalysisStatistics(IConnection connection)
        {
            return InvokeRestService<InitializeClientAnalysisStatisticsResponse>(
                connection,
                () =>
                {
                    return m_RESTService.InitializeClientAnalysisStatistics();
                }
            );
        }
    }
}
