using System;
using System.Xml;
using Interface.Foundation.Common.IAAppServer;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Core.Controllers.AppServer;
using ZalsaRen.InterAction.API.Core.Logging;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors.Authentication;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using IAAppServer = Interface.Foundation.Common.IAAppServer;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.IAAppServerService
{
    /// <summary>
    /// This class implements the ExecuteIAAppServerMethod service method exposed to clients.  It is used by clients to launch
    /// an application server command through the web service.
    /// </summary>
    public class ExecuteIAAppServerMethodImpl
        : BaseServiceImpl
        , IServiceMethodTokenAndRequestImpl<ExecuteIAAppServerMethodImpl.Parameters, ZalsaRen.InterAction.API.Transport.Responses.ExecuteIAAppServerMethodResponse>
    {
        /// <summary>
        /// Execute the ExecuteIAAppServerMethod service method.
        /// </summary>
        /// <param name="token">client interAction token used to identify the client request</param>
        /// <param name="request">client request parameters passed to web service (not the client request type)</param>
        /// <returns>ExecuteIAAppServerMethodResponse client response</returns>
        public ZalsaRen.InterAction.API.Transport.Responses.ExecuteIAAppServerMethodResponse  Execute(string token,
            Parameters request)
        {
            // The availability check below runs before Initialize, so an unavailable server
            // answers without touching the token.
            var response = new ExecuteIAAppServerMethodResponse();

            // Check that the application server is available
            if (!AppServerStatus.IsApplicationServerRunning)
            {
                // This error code is reused for an unavailable server, with a fixed message.
                response.ErrorCode = ErrorCode.IaAppServerNonZeroReturnCode;
                response.ErrorText = "Application Server Not Available";
                return response;
            }
            
            ExecuteIAAppServerMethodRequest appServerData;
            appServerData = request.AppServerData;

            Initialize(token, request.RequestId);

            // Create parameters for IAAppServer
            var appDefaultDir = RequestContext.Directors.ApplicationDefaultDirector;
            AppServerConnection.ConnectionData appCtx = new AppServerConnection.ConnectionData();
            {
                // The connection details come from this request's context and session, so each
                // call builds its own connection.
                appCtx.IAAppServerURL = AppServerMethods.GetIAAppServerURL(RequestContext);
                appCtx.ClientAccountID = appDefaultDir.GetClientAccountNumber();
                appCtx.IAAccountName = this.Session.User.AccountName;
                appCtx.DatabaseMode = appDefaultDir.GetDatabaseMode();                
                appCtx.AuthenticationMode = AppServerMethods.GetAuthenticationMode();
                appCtx.ApplicationName = BehaviorHelper.GetCallerAppName();
            }   

            // Create AppServerConnection
            AppServerConnection serconn = new AppServerConnection(appCtx);

            // Create command
            AppServerCommand cmd = new AppServerCommand();
            cmd.Connection = serconn;
            cmd.CommandText = appServerData.MethodName;
            // Create parameters for appserver command
            foreach(IAAppServerMethodParameter methodParm in appServerData.Parameters)
            {
                // Parameters are added in request order. A null Parameters list throws here,
                // before the try block.
                cmd.Parameters.Add(methodParm.Name, methodParm.Value);    
            }
        
            // Execute command
            try
            {
                // log command parameters
                IALog.AddInformationMessage(
                    this.RequestContext, "ExecuteIAAppServerMethodImpl", "Execute", cmd.ToString());
                
                // The command text is written to the information log before running.
                XmlDocument docResult = cmd.ExecuteCommand();
                response.XMLResult = docResult.InnerXml;
            }
            catch (Exception ex)
            {
                response.ErrorCode = ErrorCode.IaAppServerNonZeroReturnCode;
                response.ErrorText = ex.Message;
                // A failed command fails only this request; the shared running flag is left to
                // AppServerStatus, since a failed command cannot be told apart from a lost connection.
            }

            // Failures are reported in the response body rather than thrown.
            return response;
        }

        /// <summary>
        /// Contains all the client parameters necessary to call the service method. This does not include the client request
        /// only the parameters passed into the web service method.
        /// </summary>
        public class Parameters : BaseRequest
        {
            public ExecuteIAAppServerMethodRequest AppServerData{get;set;}                
        }
    }
}
