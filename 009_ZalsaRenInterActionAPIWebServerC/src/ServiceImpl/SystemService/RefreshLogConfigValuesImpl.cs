/*
 * Asks IALog to refresh its cached log configuration values and returns an empty response. It
 * takes no token or request and does not call Initialize.
 */
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Controllers;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Logging;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.SystemService
{
    public class RefreshLogConfigValuesImpl : BaseServiceImpl, IServiceMethodNoParametersImpl<RefreshLogConfigValuesResponse>
    {
        public RefreshLogConfigValuesResponse Execute()
        {        
            var log = new IALog();
            log.RefreshConfigCache();
            return  new RefreshLogConfigValuesResponse();
        }
    }
}
