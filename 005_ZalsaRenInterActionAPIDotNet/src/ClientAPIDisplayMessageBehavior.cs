/*
 * Logs the operation's first data field, prefixed by a fixed header, as an Essential-level message
 * through the connection's logger. The class itself returns nothing and throws nothing.
 */
using System.Text;
using Interface.Foundation.Common.VersionSpecificStartupOperations;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.DotNet
{
    public class ClientAPIDisplayMessageBehavior : ClientAPIBehavior
    {
        private static readonly string VssoMessageHeader = "Client API Version Specific Startup Operation Message: ";

        public ClientAPIDisplayMessageBehavior(IVersionSpecificStartupOperation operation)
            : base(operation)
        {
        }

        /// <summary>
        /// Executes the client message behavior.
        /// </summary>
        public override void Execute()
        {
            // A null OperationData1 appends nothing, so the log line is then just the header.
            // Connection must be set before Execute, because Execute reads its Logger.
            StringBuilder messageBuilder = new StringBuilder();
            messageBuilder.Append(VssoMessageHeader);
            messageBuilder.Append(Operation.OperationData1);

            Connection.Logger.Log(LogLevel.Essential, LogAction.Message, InterActionConstants.ApplicationId.DotNetAPI, null, null, messageBuilder.ToString(), null);
        }
    }
}
