// Stands in for the core's application-server bridge (ZalsaRen.InterAction.API.Core.Controllers.AppServer):
// commands for the application server, addressed with the [AppServer] settings of InterActionCore.data.
using System;
using Interface.Foundation.Common.IAAppServer;
using ZalsaRen.InterAction.API.Data;

namespace ZalsaRen.InterAction.API.Core.Controllers.AppServer
{
    public static class AppServerMethods
    {
        public static string GetIAAppServerURL(CoreRequest request)
        {
            return CoreDataStore.GetSetting("AppServer", "Url");
        }

        public static AppServerAuthenticationMode GetAuthenticationMode()
        {
            return (AppServerAuthenticationMode)Enum.Parse(typeof(AppServerAuthenticationMode), CoreDataStore.GetSetting("AppServer", "AuthenticationMode"));
        }
    }

    public abstract class BaseAppServerController
    {
        protected BaseAppServerController(CoreRequest request)
        {
            RequestContext = request;
        }

        public CoreRequest RequestContext { get; }

        public CoreSession Session => RequestContext.Session;

        /// <summary>A command run as the signed-in user, or as the system account.</summary>
        protected AppServerCommand CreateAppServerCommand(string commandText, CommandAccountParam account)
        {
            var connection = new AppServerConnection.ConnectionData
            {
                IAAppServerURL = AppServerMethods.GetIAAppServerURL(RequestContext),
                AuthenticationMode = AppServerMethods.GetAuthenticationMode(),
                ClientAccountID = CoreDataStore.GetSetting("AppServer", "ClientAccountNumber"),
                DatabaseMode = CoreDataStore.GetSetting("AppServer", "DatabaseMode"),
                IAAccountName = account == CommandAccountParam.System ? "System" : Session.User.AccountName
            };
            return new AppServerCommand { Connection = new AppServerConnection(connection), CommandText = commandText };
        }
    }
}
