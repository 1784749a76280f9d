using System.Collections.Generic;
using System.ServiceModel;
using System.Net.Sockets;
using System.Diagnostics;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.REST.Proxy;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using Interface.Foundation.Common.PerformanceMeasure;
using System.Reflection;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    /// <summary>
    /// The AnalysisStatisticsManager contains methods that provide retrieval, purging and initialization of Client Analysis Statistics.
    /// <para>The AnalysisStatisticsManager is responsible for handling Analysis objects, which is stored in 
    /// in a report database for planned cross-department reporting.</para>
    /// <para>Analysis are used for workflow metrics, resources allocation, historical performance analysis and bottleneck analysis.</para>
    /// </summary>
    public class AnalysisStatisticsManager : BaseManager
    {
        #region Constructors

        ///-----------------------------------------------------------------------------
        ///<summary>
        /// The constructor is internal so that only the Connection class can instantiate.
        /// This constructor calls the base constructor with no connection object. 
        /// </summary>
        internal AnalysisStatisticsManager()
            : this(null)
        {
        }

        ///-----------------------------------------------------------------------------
        /// <summary>
        /// The constructor is internal so that only the Connection class can instantiate.
        /// This constructor calls the base constructor with a connection object. 
        /// </summary>
        internal AnalysisStatisticsManager(Connection connection)
            : base(connection) { }

        #endregion

        #region Find Analysis Methods

        /// <summary>
        /// This method retrieves all of the available ClientAnalysisStatistics.
        /// </summary>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.AccountLockedInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.AccountInvalidInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.ArgumentMissingInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.BadConnectionInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.DataOverflowInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.EventLogFullInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.InternalErrorInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.FieldLengthOverflowInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.NameNotDefinedInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.BadOperatorInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.NoDeleteRuleDefinedInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.ReplicationInProgressInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.ReplicationInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.RetentionRuleInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.ReplicationNotFoundInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.UnexpectedResponseException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.UnknownInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.WorkspaceInternalException"></exceptions>
        /// <returns>IList of ClientAnalysisStatistics object</returns>
        public IList<ClientAnalysisStatistics> FindClientStatistics()
        {
            // The list is assigned inside the measured lambda, which is why it is declared outside
            // it.
            IList<ClientAnalysisStatistics> clientAnalysisStats = null;

            PerformanceMeasure.ExecuteAndAggregate(Layer.DotNetAPIInternal, "AnalysisStatisticsManager.FindClientStatistics()",  () =>
            {
				ClientStatisticsSearchCriteria searchCriteria = new ClientStatisticsSearchCriteria();
				// An empty criteria object is passed rather than null, so transport query fields
				// are still built.
				clientAnalysisStats = FindClientStatistics(searchCriteria);
            });
            return clientAnalysisStats;
        }
        /// <summary>
        /// This method retrieves all of the available ClientAnalysisStatistics based on the criteria.
        /// </summary>
        /// <param name="searchCriteria">ClientStatisticsSearchCriteria analysis search criteria</param>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.AccountLockedInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.AccountInvalidInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.ArgumentMissingInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.BadConnectionInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.DataOverflowInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.EventLogFullInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.InternalErrorInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.FieldLengthOverflowInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.NameNotDefinedInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.BadOperatorInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.NoDeleteRuleDefinedInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.UnexpectedResponseException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.UnknownInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.WorkspaceInternalException"></exceptions>
        /// <returns>IList of ClientAnalysisStatistics object</returns>
        public IList<ClientAnalysisStatistics> FindClientStatistics(ClientStatisticsSearchCriteria searchCriteria)
        {
			// Captured by the lambda and set on success only. Any exception propagates before the
			// return.
			IList<ClientAnalysisStatistics> lstOfClientStatistics = null;
			PerformanceMeasure.ExecuteAndAggregate(Layer.DotNetAPIInternal, "AnalysisStatisticsManager.FindClientStatistics(ClientStatisticsSearchCriteria)", () =>
            {
                try
                {
                    ClientStatisticsSearchCriteriaData transportQueryFields = null;

                    // A null criteria sends null query fields to the proxy.
                    if (searchCriteria != null)
						transportQueryFields = searchCriteria.BuildTransportQueryFields();
					
                    // A new proxy is built for each call from the connection's REST URL.
                    AnalysisProxy analysisProxy                              
                        = new AnalysisProxy(Connection.RESTAPIUrl);

                    FindClientAnalysisStatisticsResponse response = analysisProxy.RetrieveClientAnalysisStatistics(CurrentConnection, transportQueryFields);
                
                    // Any non-success code is logged, and then raised as a DotNetAPIException
                    // carrying the server's code and text.
                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        // The StackFrame here belongs to the lambda, so the logged method name is
                        // the compiler-generated delegate name and not FindClientStatistics.
                        LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }

					// Warnings are checked only once the error code is known to be Success.
					CheckForSystemWarnings(response);
					ClientStatisticsBuilder clientStatisticsBuilder = CurrentConnection.BuilderFactory.GetClientStatisticsBuilder();


                    // A null payload becomes an empty list, so callers never receive null on
                    // success.
                    if (response.ClientAnalysisStatistics != null)
                    {
                        lstOfClientStatistics = clientStatisticsBuilder.BuildDomainObjectList(response.ClientAnalysisStatistics);
                    }
                    else
                    {
                        lstOfClientStatistics = new List<ClientAnalysisStatistics>();
                    }
                }
                catch (FaultException faultException)
                {
					HandleException(faultException);
					throw;
                }
                catch (SocketException socketException)
                {
                    HandleException(socketException);
                    throw;
                }
                catch (CommunicationException comException)
                {
 					HandleException(comException);
					throw;
                }
            });
            return lstOfClientStatistics;
        }

		
		#endregion

        #region Purge Analysis Methods

        /// <summary>
        /// This method removes all client statistics up until the specified date and time passed in.
        /// </summary>
        /// <param name="purgeUntilDateTime">GlobalDateTime</param>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.AccountLockedInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.AccountInvalidInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.ArgumentMissingInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.BadConnectionInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.DataOverflowInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.EventLogFullInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.InternalErrorInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.FieldLengthOverflowInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.NameNotDefinedInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.BadOperatorInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.NoDeleteRuleDefinedInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.ReplicationInProgressInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.ReplicationInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.RetentionRuleInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.ReplicationNotFoundInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.UnexpectedResponseException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.UnknownInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.WorkspaceInternalException"></exceptions>
        public void PurgeClientStatistics(GlobalDateTime purgeUntilDateTime)
        {
            // The purge sends no criteria; a non-success response code is raised, and transport
            // exceptions are handled.
            PerformanceMeasure.ExecuteAndAggregate(Layer.DotNetAPIInternal, "AnalysisStatisticsManager.PurgeClientStatistics(GlobalDateTime)", () =>
            {
                try
                {
                    AnalysisProxy analysisProxy                              
                        = new AnalysisProxy(Connection.RESTAPIUrl);

                    // The cutoff goes over the wire as a string in GlobalDateTime.ToString()'s
                    // format. A null purgeUntilDateTime throws NullReferenceException here.
                    var response = analysisProxy.PurgeClientAnalysisStatistics(CurrentConnection, purgeUntilDateTime.ToString());

                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }
                }
                catch (FaultException faultException)
                {
                    HandleException(faultException);
                    throw;
                }
                catch (SocketException socketException)
                {
                    HandleException(socketException);
                    throw;
                }
                catch (CommunicationException comException)
                {
                    HandleException(comException);
                    throw;
                }
            });
        }

        #endregion

        #region Initialize Analysis
        /// <summary>
        /// This method a number of initialized Client Statistics.  This will populate the Client statistics table 
        /// in the NetClient database for all license types that have initialized ClientStatistics enabled.  
        /// Licenses that are not enabled to contain Client Statistics will not be affected.  Client Statistic initialization 
        /// is a means to break down earlier workflow useage statistics to an individual user level to bring those licenses
        /// up to par with the new Client Statistic user useage statistic filtering.
        /// </summary>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.AccountLockedInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.AccountInvalidInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.ArgumentMissingInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.BadConnectionInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.DataOverflowInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.EventLogFullInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.InternalErrorInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.FieldLengthOverflowInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.NameNotDefinedInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.BadOperatorInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.NoDeleteRuleDefinedInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.ReplicationInProgressInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.ReplicationInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.RetentionRuleInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.ReplicationNotFoundInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.UnexpectedResponseException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.UnknownInternalException"></exceptions>
        /// <exceptions cref="ZalsaRen.InterAction.API.DotNet.Exceptions.WorkspaceInternalException"></exceptions>
        public void InitializeClientStatistics()
        {
            // Unlike find and purge, this call relies on ProtectedCall for its error handling and
            // discards the response it returns.
            PerformanceMeasure.ExecuteAndAggregate(Layer.DotNetAPIInternal, "AnalysisStatisticsManager.InitializeClientStatistics()", () =>
            {
                ProtectedCall<InitializeClientAnalysisStatisticsResponse>(delegate
                {
                    AnalysisProxy analysisProxy = new AnalysisProxy(Connection.RESTAPIUrl);
                    return analysisProxy.InitializeClientAnalysisStatistics(CurrentConnection);
                });
            });
        }
        #endregion
    }
}
