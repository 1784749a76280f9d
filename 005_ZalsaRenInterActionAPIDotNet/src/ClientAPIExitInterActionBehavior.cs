/*
 * Handles an exit operation by running the minimum-version behavior with the same operation and
 * connection. It therefore logs OperationData1 and then throws DotNetAPINotAppropriateVersion.
 */
using Interface.Foundation.Common.VersionSpecificStartupOperations;

namespace ZalsaRen.InterAction.API.DotNet
{
    public class ClientAPIExitInterActionBehavior : ClientAPIBehavior
    {
        public ClientAPIExitInterActionBehavior(IVersionSpecificStartupOperation operation)
            : base(operation)
        {
        }

        public override void Execute()
        {
            var minimumVersionClientAPIBehavior = new ClientAPIMinimumVersionBehavior(Operation) { Connection = this.Connection };
            minimumVersionClientAPIBehavior.Execute();
        }
    }
}
