/*
 * Switches the current connection into single-user mode. Connection must be assigned before
 * Execute, because it is dereferenced directly.
 */
using Interface.Foundation.Common.VersionSpecificStartupOperations;

namespace ZalsaRen.InterAction.API.DotNet
{
    public class ClientAPISingleUserBehavior : ClientAPIBehavior
    {
        public ClientAPISingleUserBehavior(IVersionSpecificStartupOperation operation) : base(operation)
        {
        }

        public override void Execute()
        {
            Connection.SingleUserMode = true;
        }
    }
}
