/*
 * Handles the request to delete log files older than a given moment. After Initialize sets up the
 * request from the token, the DeleteBeforeDateTime string is converted by
 * SimpleTranslateValidator. The result is handed to IALog.DeleteLogFiles with RequestContext, and
 * an empty response comes back.
 */
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Logging;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.SystemService
{
    public class DeleteLogFilesImpl :
        BaseServiceImpl,
        IServiceMethodTokenAndRequestImpl<DeleteLogFilesImpl.Parameters, DeleteLogFilesResponse>
    {
        public DeleteLogFilesResponse Execute(string token, Parameters parameters)
        {
            Initialize(token, parameters.RequestId);



            var validator = new SimpleTranslateValidator();
            // The string is converted before any deletion is attempted, so the log call only ever
            // receives the validator's converted value.
            var deleteBeforeDateTime = validator.ValidateGlobalDateTimeArgument(parameters.DeleteBeforeDateTime, "DeleteBeforeDateTime");

            var log = new IALog();
            log.DeleteLogFiles(RequestContext, deleteBeforeDateTime);

            return new DeleteLogFilesResponse();
        }

        public class Parameters :
            BaseRequest
        {
            public string DeleteBeforeDateTime
            {
                get;
                set;
            }
        }
    }
}
