/*
 * Handles the request to archive the database log for a time range. It initializes the request
 * from the token, requires a file path, and converts the start and end date strings into date
 * values through SimpleTranslateValidator. It then passes the range, path and prefix to
 * IALog.ArchiveDatabaseLog together with RequestContext. The returned response carries no data, so
 * any failure reaches the caller as an exception from the checks or the log call.
 */
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Logging;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.SystemService
{
    public class ArchiveDatabaseLogImpl :
        BaseServiceImpl,
        IServiceMethodTokenAndRequestImpl<ArchiveDatabaseLogImpl.Parameters, ArchiveDatabaseLogResponse>
    {
        public ArchiveDatabaseLogResponse Execute(string token, Parameters parameters)
        {
            Initialize(token, parameters.RequestId);

            // Checked before the dates, so a request that lacks both a path and valid dates
            // reports the missing FilePath first. An empty string counts as missing, the same as
            // null.
            if (string.IsNullOrEmpty(parameters.FilePath))
            {
                MissingArgumentException.Throw("FilePath");
            }

            var validator = new SimpleTranslateValidator();
            // The name given to the validator here is ArchiveStartDateTime, not the property name
            // StartDateTime; the end date is handled the same way.
            var startDateTime = validator.ValidateGlobalDateTimeArgument(parameters.StartDateTime, "ArchiveStartDateTime");
            var endDateTime = validator.ValidateGlobalDateTimeArgument(parameters.EndDateTime, "ArchiveEndDateTime");

            var log = new IALog();
            // FilePrefix is passed through as sent, with no check in this method.
            log.ArchiveDatabaseLog(RequestContext, startDateTime, endDateTime, parameters.FilePath, parameters.FilePrefix);

            return new ArchiveDatabaseLogResponse();
        }

        public class Parameters :
            BaseRequest
        {
            public string StartDateTime
            {
                get;
                set;
            }

            public string EndDateTime
            {
                get;
                set;
            }

            public string FilePath
            {
                get;
                set;
            }

            public string FilePrefix
            {
                get;
                set;
            }
        }
    }
}
