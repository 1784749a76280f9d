using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Transport.Objects;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ReservedCRMService.UsageLogImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    /// <summary>
    /// Validates client usage data log requests.  These are used by the client to send logs contained usage information
    /// per application window that will be written to the system usage log.
    /// </summary>
    public class AddUsageLogTranslateValidator : BaseTranslateValidator
    {
        /// <summary>
        /// Validates the client log usage request.  This method validates that required information has been given for the
        /// log usage entries that must contain a user id and proxy user id.
        /// </summary>
        /// <param name="parameters">The client request parameters passed on to the service</param>
        public void Validate(Parameters parameters)
        {
            // UsageEntries and its Entries are dereferenced without a null check.
            foreach (UsageEntryData logEntry in parameters.UsageEntries.Entries)
            {
                ValidateLogItem(logEntry);
            }
        }

        /// <summary>
        /// Validates that a log entry for usage is correctly set for client request validation.
        /// </summary>
        /// <param name="logEntry">The log entry to validate.</param>
        private void ValidateLogItem(UsageEntryData logEntry)
        {
            if (logEntry == null)
            {
                // Throw raises the exception. The return after it is never reached.
                MissingArgumentException.Throw("UsageLogEntry");
                return;
            }

            ValidateStringArgument(logEntry.UserId, "UserId", RequiredIndicator.Required);
            ValidateStringArgument(logEntry.ProxyUserId, "ProxyUserId", RequiredIndicator.Required);

            int result;
            // The same out variable is reused for both checks because only success matters here.
            // The parsed values are read again in UsageDataTranslator.
            if (!int.TryParse(logEntry.UserId, out result))
            {
                InvalidArgumentException.Throw("UserId");
            }

            if (!int.TryParse(logEntry.ProxyUserId, out result))
            {
                InvalidArgumentException.Throw("ProxyUserId");
            }
        }
    }
}
