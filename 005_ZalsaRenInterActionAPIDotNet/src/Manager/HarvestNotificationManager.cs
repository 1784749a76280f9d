/*
 * Sends a harvest request for a notification id through the CRM proxy and reports whether the
 * server completed it with warnings. A non-success error code is logged and raised as
 * DotNetAPIException. Transport faults, socket errors and communication errors pass through
 * HandleException and are then rethrown, all within a timed ExecuteAndAggregate call.
 */
using Interface.Foundation.Common;
using Interface.Foundation.Common.PerformanceMeasure;
using PerformanceMeasure = Interface.Foundation.Common.PerformanceMeasure;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.REST.Proxy;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.DotNet.Exceptions;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    public class HarvestNotificationManager : BaseManager
    {
        public HarvestNotificationManager(Connection connection) : base(connection)
        { }

        /// <summary>
        /// Returns true when the server succeeded with warnings and false when it succeeded without
        /// them; failures throw instead of returning false.
        /// </summary>
        public bool HarvestNotification(int notificationId)
        {
            bool retVal = false;
            PerformanceMeasure.PerformanceMeasure.ExecuteAndAggregate(Layer.ClientApi, "HarvestNotificationManager.HarvestNotification(int)", delegate
            {
                try
                {
                    CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                    HarvestNotificationResponse response = proxy.HarvestNotification(CurrentConnection, notificationId);
                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        LogClientAPIException(GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }
                    // The warning flag is returned to the caller; CheckForSystemWarnings is not
                    // called on this path.
                    retVal = (response.WithWarnings);
                }
                catch (System.ServiceModel.FaultException e)
                {
                    HandleException(e);
                    // throw; rethrows the caught exception with its original stack.
                    throw;
                }
                catch (System.Net.Sockets.SocketException e)
                {
                    HandleException(e);
                    throw;
                }
                catch (System.ServiceModel.CommunicationException e)
                {
                    HandleException(e);
                    throw;
                }
            });
            return retVal;
        }
    }
}
