/*
 * Logs the operation's message through a display-message behavior that shares this connection,
 * then always throws DotNetAPINotAppropriateVersion, so Execute never returns normally.
 */
using Interface.Foundation.Common.VersionSpecificStartupOperations;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Exceptions;

namespace ZalsaRen.InterAction.API.DotNet
{
    public class ClientAPIMinimumVersionBehavior : ClientAPIBehavior
    {
        public ClientAPIMinimumVersionBehavior(IVersionSpecificStartupOperation operation)
            : base(operation)
        {
        }

        /// <summary>
        /// Executes the minimum version behavior, and throws a DotNetAPIException.
        /// </summary>
        public override void Execute()
        {
            // Connection is copied across because the message behavior logs through
            // Connection.Logger and would otherwise see no connection.
            var messageClientAPIBehavior = new ClientAPIDisplayMessageBehavior(Operation) { Connection = this.Connection };
            messageClientAPIBehavior.Execute();

            throw new DotNetAPIException(ErrorCode.DotNetAPINotAppropriateVersion);
        }
    }
}
