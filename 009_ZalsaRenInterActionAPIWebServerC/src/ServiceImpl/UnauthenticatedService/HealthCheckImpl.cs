/*
 * Reports basic server facts for a health check. These are the database server name, database name
 * and port from a new DatabaseSettings, the app server authentication mode as text, and the
 * version of the assembly that defines CoreRequest. It needs no token and does not call
 * Initialize.
 */
using Interface.Foundation.Data.Configuration;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Controllers.AppServer;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.UnauthenticatedService
{
    public class HealthCheckImpl : BaseServiceImpl, IServiceMethodNoParametersImpl<HealthCheckResponse>
    {
        public HealthCheckImpl()
        {
        }

        public HealthCheckResponse Execute()
        {
            HealthCheckResponse response = new HealthCheckResponse();
            DatabaseSettings settings = new DatabaseSettings();
            response.DatabaseServerName = settings.ServerName;
            response.DatabaseName = settings.DatabaseName;
            response.DatabasePort = settings.Port;
            response.AppServerAuthenticationMode = AppServerMethods.GetAuthenticationMode().ToString(); 
            response.Version = typeof(CoreRequest).Assembly.GetName().Version.ToString();

            return response;
        }
    }
}
