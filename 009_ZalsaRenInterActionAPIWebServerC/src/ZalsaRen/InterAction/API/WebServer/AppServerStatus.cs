/*
 * Tracks whether the application server can be reached, in static state shared by every request.
 * On its first call, Initialize starts a timer that fires every PollingIncrement seconds. Each
 * tick opens a session for a fixed polling user, runs a checkSession command and sets
 * IsApplicationServerRunning from the result. With a zero or unparsable interval, no timer is made
 * and the server is treated as running. While a timer exists, the IsApplicationServerRunning
 * setter queues admin notices on state changes and mirrors the value into
 * VersionChecksDirector.IsAppServerConnected. AppServerDetails fetches configuration lazily, and
 * CheckAppServerStatus answers from the cached error while the server is marked down.
 */
using System;
using System.Threading;
using System.Configuration;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Logging;
using ZalsaRen.InterAction.API.Core.Controllers.AppServer;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors.Authentication;
using ZalsaRen.InterAction.API.Core.Directors;
using Interface.Foundation.Common.IAAppServer;
using DomainId = Interface.Foundation.Common.DomainId;

namespace ZalsaRen.InterAction.API.WebServer
{
  public static class AppServerStatus
  {
    /// <summary>
    /// Every controller built by GetController opens its session for this user id.
    /// </summary>
    private const int PollingUserId = 999503;
    private static readonly object _statusLock = new object();
    private static readonly object _appRunningLock = new object();
    private static VersionChecksDirector.AppServerEvnAndDatabaseVersion _appServerDetails;
    /// <summary>
    /// CheckAppServerStatus returns this while the server is marked down. Each failed check
    /// replaces it with the base exception's message.
    /// </summary>
    private static string _lastKnownError = "Application Server Not Available";
    private static Timer _pollTimer = null;
    public static int PollingIncrement { get; private set; }
    public static VersionChecksDirector.AppServerEvnAndDatabaseVersion AppServerDetails
    {
      get
      {
        // Runs only while no details are held. GetAppServerConfiguration creates and fills the
        // details object, and Initialize makes sure polling is set up. The controller's session is
        // closed in finally whether or not the fetch succeeded.
        if (_appServerDetails == null)
        {
          CheckAppServerController controller = null;

          try
          {
            controller = GetController();
            controller.GetAppServerConfiguration();
            Initialize();
            // This writes the field directly, skipping the setter, so no notice is sent and
            // IsAppServerConnected is not updated here.
            _isApplicationServerRunning = true;

            LastSuccessfulConnection = DateTime.Now;
          }
          catch (Exception ex)
          {
            Logger.LogException("VersionChecksDirector.AppServerEvnAndDatabaseVersion", "", ex);
            // Discards any object GetAppServerConfiguration created before failing, so the getter
            // returns null and the next read tries again.
            _appServerDetails = null;
          }
          finally
          {
            if (controller != null)
            {
              controller.CloseSession();
            }
          }
        }
        return _appServerDetails;
      }
      set
      {
        _appServerDetails = value;
      }
    }
    public static DateTime LastSuccessfulConnection { get; private set; }
    private class CheckAppServerController : BaseAppServerController
    {
      public CheckAppServerController(CoreRequest request)
        : base(request)
      {
      }

      public string Check()
      {
        // Url is recorded before the command runs, so notices can name the server even when
        // ExecuteCommand throws. "OK" is returned only if the command completes; failures leave as
        // exceptions.
        AppServerCommand cmd = CreateAppServerCommand("checkSession", CommandAccountParam.System);

        //  Dig out the URL we used...Set the property here.
        AppServerStatus.Url = cmd.Connection.ServerUrl;
        cmd.ExecuteCommand();

        return "OK";
      }

      public void CloseSession()
      {
        if (Session != null)
          Session.CloseSession();
      }

      public void GetAppServerConfiguration()
      {
        if (AppServerStatus._appServerDetails == null)
          AppServerStatus._appServerDetails = new VersionChecksDirector.AppServerEvnAndDatabaseVersion();

        RequestContext.Directors.VersionCheckDirector.RetrieveAppServerDetails(AppServerStatus._appServerDetails);
      }
    }
    public static string Url { get; private set; }
    public static bool _isApplicationServerRunning;
    public static bool IsApplicationServerRunning
    {
      get
      {
        lock (_appRunningLock)
        {
          return _isApplicationServerRunning;
        }
      }
      set
      {
        lock (_appRunningLock)
        {
          // Changes are acted on only while polling is active. A switch from true to false sends a
          // failure notice with code 404, and a switch from false to true records the time and
          // sends an established notice with code 200. Setting the same value sends nothing.
          if (_pollTimer != null)
          {
            if (_isApplicationServerRunning == true && value == false)
              SendEMail(404, string.Format("Communications to the AppServer {0} has failed", Url));
            else if (_isApplicationServerRunning == false)
            {
              if (value == true)
              {
                LastSuccessfulConnection = DateTime.Now;
                SendEMail(200, string.Format("Communications to the AppServer {0} has been established", Url));
              }
            }
            VersionChecksDirector.IsAppServerConnected = value;
          }
          _isApplicationServerRunning = value;
        }
      }
    }
    public static void Initialize()
    {
      if (_pollTimer == null)
      {
        // The interval is given in seconds and defaults to "60". Text that does not parse leaves n
        // at 0, which disables polling. For example, "30" gives a 30000 ms timer period with the
        // first poll at once, since dueTime is 0.
        string s = ConfigurationSettings.AppSettings["AppServerPollingIntervals"];
        if (string.IsNullOrEmpty(s))
          s = "60";
        int n = 0;
        int.TryParse(s, out n);
        PollingIncrement = n;
        if (PollingIncrement > 0)
          _pollTimer = new Timer((p) => { OnPolling(p); }, null, 0, (PollingIncrement * 1000));
        else
        {
          // Without polling nothing will ever re-check the server, so it is simply marked as
          // connected.
          VersionChecksDirector.IsAppServerConnected = true;
          _isApplicationServerRunning = true;
        }
      }
      // Makes sure a details object exists even when the timer was already set up.
      if (_appServerDetails == null)
        _appServerDetails = new VersionChecksDirector.AppServerEvnAndDatabaseVersion();
    }
    private static string GetAppServerStatus()
    {
      string status;
      CheckAppServerController controller;

      // Serializes checks, so a timer tick and an on-demand check never contact the server at the
      // same time.
      lock (_statusLock)
      {
        try
        {
          controller = null;
          try
          {
            controller = GetController();
            status = controller.Check();
            // The state is only raised while polling exists; without a timer it stays as
            // Initialize left it.
            if (IsApplicationServerRunning == false && _pollTimer != null)
              IsApplicationServerRunning = true;
          }
          finally
          {
            if (controller != null)
              controller.CloseSession();
          }
        }
        catch (Exception ex)
        {
          status = ex.GetBaseException().Message;
          if (IsApplicationServerRunning == true && _pollTimer != null)
            IsApplicationServerRunning = false;
          _lastKnownError = status;
        }
        return status;
      }
    }
    public static string CheckAppServerStatus()
    {
      // While marked down this never contacts the server, so only a poll or AppServerDetails can
      // mark it running again.
      if (IsApplicationServerRunning == false)
        return _lastKnownError;
      return GetAppServerStatus();
    }
    private static CheckAppServerController GetController()
    {
      CoreSession session = new CoreSession();
      // Each call opens a new session, which the caller must close through CloseSession.
      session.OpenSessionForKnownUser((DomainId)PollingUserId);
      CoreRequest request = new CoreRequest(session);
      return new CheckAppServerController(request);
    }
    private static void OnPolling(object state)
    {
      // Stops the timer during the check so that callbacks cannot overlap when a check takes
      // longer than the interval. The timer is restarted with the full interval afterward.
      _pollTimer.Change(Timeout.Infinite, Timeout.Infinite);

      // Any status other than "OK" is an exception message, so it marks the server as down.
      if (GetAppServerStatus() != "OK")
        IsApplicationServerRunning = false;
      else
        IsApplicationServerRunning = true;

      _pollTimer.Change((PollingIncrement * 1000), (PollingIncrement * 1000));
    }
    private static void SendEMail(int errorCode, string message)
    {
      // Runs on a pool thread so the setter, which holds _appRunningLock, does not wait for the
      // notice. Code 200 selects the established subject; any other code selects the failure
      // subject.
      ThreadPool.QueueUserWorkItem(delegate (object param0)
      {
        if (errorCode == 200)
          BehaviorHelper.NotifyAdminAboutEvent("AppServer Communications Established", message);
        else
          BehaviorHelper.NotifyAdminAboutEvent("AppServer Communications Failed", message);
      });
    }
  }
}
