/*
 * Writes one log entry sent by a client. After Initialize, LogTranslateValidator checks the
 * request and fills in default values using RequestContext. The LogEntry is then translated into a
 * LogEntryModel, and IALog.Log records it. The response carries no data.
 */
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Logging;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.SystemService
{
    public class LogImpl :
        BaseServiceImpl,
        IServiceMethodTokenAndRequestImpl<LogImpl.Parameters,LogResponse>
    {

        public LogResponse Execute(string token, Parameters request)
        {
            Initialize(token, request.RequestId);

            LogTranslateValidator validator = new LogTranslateValidator();
            // Validation comes before defaults are filled, so the checks see only what the caller
            // sent. The defaults then complete the entry before it is translated.
            validator.Validate(request);
            validator.FillInDefaultValues(request, RequestContext);
            
            
            // Convert the input parameter to a LogEntryModel
            LogEntryModel model = ServerObjectTranslator.TranslateToModel(request.LogEntry);
            

            // Call into the director
            IALog log = new IALog();
            log.Log(model);


            // Build the response
            LogResponse response = new LogResponse();

            return response;
        }

        public class Parameters :
            BaseRequest
        {
            public LogEntryData LogEntry
            {
                get;
                set;
            }
        }
    }
}
