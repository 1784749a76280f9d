/*
 * Checks a log request and stamps it with the caller's user id. Validate requires a LogEntry whose
 * ApplicationId is present and parses as a domain id of Undefined type. It also requires a Level
 * that is a LogLevel value and an Action that is a LogAction value. FillInDefaultValues then sets
 * the entry's UserId from the request context.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Validators;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.SystemService.LogImpl;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{	
    /// <summary>
    /// Specifies the methods used by the TranslateEngine to validate parameter values passed to <see cref="ServiceImpl.SystemService.LogImpl"/> method.
    /// </summary>
    public class LogTranslateValidator : BaseTranslateValidator
    {
        public void Validate(Parameters request)
        {
            var logEntry = request.LogEntry;
            if (logEntry == null)
            {
                MissingArgumentException.Throw("LogEntry");
            }
			
            // A null or empty ApplicationId is reported as missing, before any parse is tried.
            if (string.IsNullOrEmpty(logEntry.ApplicationId))
            {
                MissingArgumentException.Throw("LogEntry.ApplicationId");
            }

            DomainId domainId;
            var parseResult = DomainId.TryParse(logEntry.ApplicationId, out domainId);
            // Example: an ApplicationId that parses but carries the Cnt or Cne type fails in the
            // same way as one that does not parse.
            if (!parseResult || domainId.Type != DomainId.IdType.Undefined)
            {
                InvalidArgumentException.Throw("LogEntry.ApplicationId");
            }

            this.ValidateEnumeratedTypeArgument<LogLevel>(request.LogEntry.Level, "LogEntry.Level", RequiredIndicator.Required);
            this.ValidateEnumeratedTypeArgument<LogAction>(request.LogEntry.Action, "LogEntry.Action");
        }

        internal void FillInDefaultValues(Parameters request, CoreRequest RequestContext)
        {
            // With no user on the request, the id becomes the string "0". Any UserId sent by the
            // client is overwritten, and LogEntry must be non-null, so this step comes after
            // Validate.
            request.LogEntry.UserId = RequestContext.User == null ? "0" : RequestContext.User.Id.ToString();
        }
    }
}
