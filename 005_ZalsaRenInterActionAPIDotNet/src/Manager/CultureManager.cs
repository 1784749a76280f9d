/*
 * Looks up a user's locale on the back end through the REST system proxy and turns it into a .NET
 * CultureInfo. The work runs inside a performance-measure wrapper. Arguments are validated first,
 * and transport failures are passed to the base class handler. A non-success error code is logged
 * and then thrown as an API exception.
 */
using System.Globalization;
using System.Net.Sockets;
using System.ServiceModel;
using Interface.Foundation.Common.PerformanceMeasure;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.REST.Proxy;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    /// <summary>
    /// This class provides capabilities to perform operations on Culture Information
    /// </summary>
    public class CultureManager : BaseManager
    {
        /// <summary>
        /// Constructor
        /// Required to meet static analysis standards
        /// </summary>
        internal CultureManager() : this(null)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connection">Connection object representing the active connection
        /// to the back end server</param>
        internal CultureManager(Connection connection) : base(connection)
        {
        }

        /// <summary>
        /// Get user culture information from backend
        /// </summary>
        /// <param name="userId">User ID</param>
        /// <returns>User culture information</returns>
        public CultureInfo GetCultureInfoByUser(int userId)
        {
            // Assigned inside the lambda and returned afterwards, so it stays null unless the
            // lambda reaches its last line.
            CultureInfo cultureInfo = null;
            PerformanceMeasure.ExecuteAndAggregate(Layer.ClientAPI, "CultureManager.GetCultureInfoByUser(int)",
                () =>
                {
                    ManagerArgumentValidator.ValidateArguments(userId);

                    GetUserLocaleResponse response = null;
                    try
                    {
                        var systemProxy = new SystemProxy(Connection.RESTAPIUrl);
                        // The proxy takes the user ID as a string, so the int is converted with
                        // Convert.ToString.
                        response = systemProxy.GetUserLocale(CurrentConnection, System.Convert.ToString(userId));
                        if (response.ErrorCode != ErrorCode.Success)
                        {
                            // Logs under this class's type name and the name of the current
                            // method, taken from a new stack frame.
                            LogClientAPIException(GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                            throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                        }

                        // Reached only when the error code is Success.
                        CheckForSystemWarnings(response);
                    }
                    catch (FaultException e)
                    {
                        HandleException(e);
                    }
                    catch (SocketException e)
                    {
                        HandleException(e);
                    }
                    catch (CommunicationException e)
                    {
                        HandleException(e);
                    }
                    // Underscore-separated locales are rewritten to hyphen form, e.g. "en_US"
                    // becomes "en-US", which is the name form CultureInfo accepts.
                    if (response.Locale.Contains("_"))
                    {
                        response.Locale = response.Locale.Replace('_', '-');
                    }
                    // Passing false makes the CultureInfo ignore any user overrides of the
                    // culture's settings on the local machine.
                    cultureInfo = new CultureInfo(response.Locale, false);
                }, null);
            return cultureInfo;
        }
    }
}
