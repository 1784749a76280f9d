/*
 * Purges database log records older than a given moment. After Initialize, the PurgeBeforeDateTime
 * string is converted by SimpleTranslateValidator and passed with RequestContext to
 * IALog.PurgeDatabaseLog. An empty response is returned.
 */
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Logging;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.SystemService
{
    public class PurgeDatabaseLogImpl :BaseServiceImpl, IServiceMethodTokenAndRequestImpl<PurgeDatabaseLogImpl.Parameters, PurgeDatabaseLogResponse>
    {
        public PurgeDatabaseLogResponse Execute(string token, Parameters parameters)
        {
            Initialize(token, parameters.RequestId);
            var validator = new SimpleTranslateValidator();
            // The converted date value, not the raw string, is what reaches the purge, and
            // conversion happens before any purge is attempted.
            var purgeBeforeDateTIme = validator.ValidateGlobalDateTimeArgument(parameters.PurgeBeforeDateTime, "PurgeBeforeDateTime");

            var log = new IALog();
            log.PurgeDatabaseLog(RequestContext,purgeBeforeDateTIme);
            return  new PurgeDatabaseLogResponse();
        }

        public class Parameters :
            BaseRequest
        {
            public string PurgeBeforeDateTime
            {
                get;
                set;
            }   
        
        }
    }
}
