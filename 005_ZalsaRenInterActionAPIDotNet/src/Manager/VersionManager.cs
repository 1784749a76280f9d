using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Sockets;
using System.ServiceModel;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.REST.Proxy;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using Interface.Foundation.Common.PerformanceMeasure;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    /// <summary>
    /// This is a manager that is responsible for version specific API calls
    /// </summary>
    public class VersionManager : BaseManager
    {
        /// <summary>
        /// Default Version Manager constructor
        /// </summary>
        internal VersionManager() :
            this(null)
        {
        }
        /// <summary>
        /// This constructor creates an instance of the VersionManager
        /// </summary>
        /// <param name="connection">The <see cref="Connection"/> object containing information about the database to be accessed.</param>
        internal VersionManager(Connection connection) :
            base(connection)
        {
        }

        /// <summary>
        /// This method is used to find an VersionSpecificStartupOperation.
        /// </summary>
        /// <param name="criteria">The criteria on which to search the operations.</param>
        /// <returns>A list of <see cref="VersionSpecificStartupOperation"/> for a Server.</returns>
        public IList<VersionSpecificStartupOperation> FindVersionSpecificStartupOperations(
            VersionSpecificStartupOperationSearchCriteria criteria)
        {
            // This is assigned inside the measured lambda; the method returns null only if that
            // lambda exits without assigning, which cannot happen without an exception.
            IList<VersionSpecificStartupOperation> operations = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.Component, "VersionManager.FindVersionSpecificStartupOperations(VersionSpecificStartupOperationSearchCriteria)",
                () =>
                {
                    #region Validate arguments

                    // Validation runs inside the measured block, so the time for rejected
                    // arguments is also recorded.
                    ManagerArgumentValidator.ValidateArguments(criteria);

                    #endregion

                    #region Make the proxy call

                    try
                    {
                        // Startup operations come from SystemProxy rather than CRMProxy.
                        var proxy = new SystemProxy(Connection.RESTAPIUrl);

                        FindVersionSpecificStartupOperationsResponse response = proxy.FindVersionSpecificStartupOperations(CurrentConnection, criteria.BuildTransportQueryFields());

                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name.ToString(), response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        CheckForSystemWarnings(response);

                        // The result is built only after both the error check and the warning
                        // check have passed.
                        operations = PopulateOperationsFromTranportList(response.VersionSpecificStartupOperations);
                    }
                    catch (FaultException e)
                    {
                        HandleException(e);
                        throw;
                    }
                    catch (SocketException es)
                    {
                        HandleException(es);
                        throw;
                    }
                    catch (CommunicationException ce)
                    {
                        HandleException(ce);
                        throw;
                    }

                    #endregion
                });
            return operations;
        }

        /// <summary>
        /// Method used to populate the operations from the transport list
        /// </summary>
        /// <param name="list"> The transport object</param>
        /// <returns>The operations list from the transport</returns>
        private IList<VersionSpecificStartupOperation> PopulateOperationsFromTranportList(List<VersionSpecificStartupOperationData> list)
        {
            var operations = new List<VersionSpecificStartupOperation>();
            PerformanceMeasure.ExecuteAndAggregate(Layer.Component, "VersionManager.PopulateOperationsFromTranportList(List<VersionSpecificStartupOperationData>)",
                () =>
                {
                    VersionSpecificStartupOperationBuilder builder = CurrentConnection.BuilderFactory.GetVersionSpecificStartupOperationBuilder();
                    // A null transport list would throw here; an empty list gives an empty result.
                    foreach (VersionSpecificStartupOperationData operation in list)
                    {
                        operations.Add(builder.BuildDomainObject(operation));
                    }
                });
            return operations;
        }
    }
}
