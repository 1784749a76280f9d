/*
 * Forwards a call for an application-server method to ExecuteIAAppServerMethodImpl, but first
 * checks AppServerStatus. When the application server is reported as not running, it logs a
 * warning naming the requested method and answers locally instead of dispatching. Otherwise it
 * wraps the whole incoming request, unchanged, in the Impl's parameter object.
 */
using System.ServiceModel;
using ZalsaRen.InterAction.API.Core.Logging;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.IAAppServerService;
using Level = log4net.Core.Level;

namespace ZalsaRen.InterAction.API.WebServer
{
  [ServiceBehavior(Name = "IAAppServerService", Namespace = "http://www.vendor.example/v1.0/API/WebServer")]
  public class IAAppServerService : BaseService, IIAAppServerService
  {
    public ExecuteIAAppServerMethodResponse ExecuteIAAppServerMethod(ExecuteIAAppServerMethodRequest appServerData)
    {
      // The status is read on every call, so a change in it takes effect on the next request.
      if(!AppServerStatus.IsApplicationServerRunning)
      {
        Logger.LogMessage(Level.Warn, "Application Server is not available for calling method " + appServerData.MethodName);
        // This locally built response never reaches ExecuteRequestAndToken; only XMLResult is
        // assigned.
        ExecuteIAAppServerMethodResponse appServerResponse = new ExecuteIAAppServerMethodResponse();
        appServerResponse.XMLResult = "";
        return appServerResponse;
      }

      ExecuteIAAppServerMethodImpl.Parameters p = new ExecuteIAAppServerMethodImpl.Parameters();
      p.AppServerData = appServerData;
      return ExecuteRequestAndToken<ExecuteIAAppServerMethodImpl, ExecuteIAAppServerMethodImpl.Parameters, ExecuteIAAppServerMethodResponse>("ExecuteIAAppServerMethod", p);
    }
  }
}
