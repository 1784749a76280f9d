using System.Diagnostics;
using System.Net.Sockets;
using System.ServiceModel;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.REST.Proxy;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    /// <summary>
    /// Manager class used to perform usage log operations
    /// </summary>
    public class UsageLogManager:BaseManager
    {
        /// <summary>
        /// The constructor 
        /// </summary>
        /// <param name="connection">The connection to be used</param>
        public UsageLogManager(Connection connection) : base(connection)
        {
            
        }

        /// <summary>
        /// Method used to log usage events
        /// </summary>
        /// <param name="usageEntries">The transport object which has the request for usage events</param>
        public void LogUsageEvents(UsageEntriesData usageEntries)
        {
            try
            {
                // Usage logging goes through ReservedCRMProxy, not the CRMProxy used by the other
                // managers.
                var proxy = new ReservedCRMProxy(Connection.RESTAPIUrl);

                UsageResponse usageResponse = proxy.LogUsage(CurrentConnection, usageEntries);

                // A non-success code is logged and thrown, so the caller learns that the usage
                // events were not recorded.
                if (usageResponse.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(GetType().ToString(), new StackFrame().GetMethod().Name, usageResponse);
                    throw new DotNetAPIException(usageResponse.ErrorCode, usageResponse.ErrorText);
                }

                CheckForSystemWarnings(usageResponse);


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
        }
    }
}
