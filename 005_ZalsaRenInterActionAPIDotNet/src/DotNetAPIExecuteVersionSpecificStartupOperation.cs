/*
 * Adapts the shared version-specific startup operation executor to the client API. Each
 * Create...Behavior factory returns a new client-API behavior built around the same startup
 * operation. The constructor passes the connection to the Behavior the base class exposes.
 */
using Interface.Foundation.Common;
using Interface.Foundation.Common.VersionSpecificStartupOperations;

namespace ZalsaRen.InterAction.API.DotNet
{
    internal sealed class DotNetAPIExecuteVersionSpecificStartupOperation : ExecuteVersionSpecificStartupOperation
    {
        private Connection m_connection;

        public DotNetAPIExecuteVersionSpecificStartupOperation(IVersionSpecificStartupOperation domainObject,Connection connection)
            : base(domainObject)
        {
            // The base constructor has already run. The cast below throws InvalidCastException
            // unless Behavior is a ClientAPIBehavior, which then receives this connection.
            m_connection = connection;
            ((ClientAPIBehavior)Behavior).Connection = connection;

        }

        public override IExecuteVersionSpecificStartupOperationBehavior CreateDisplayMessageBehavior()
        {
            var behavior = new ClientAPIDisplayMessageBehavior(this.VersionSpecificStartupOperation);
            return behavior;
        }

        public override IExecuteVersionSpecificStartupOperationBehavior CreateExecuteProgramBehavior()
        {
            var behavior = new ClientAPIExecuteProgramBehavior(this.VersionSpecificStartupOperation);
            return behavior;
        }

        public override IExecuteVersionSpecificStartupOperationBehavior CreateExitInterActionBehavior()
        {
            var behavior = new ClientAPIExitInterActionBehavior(this.VersionSpecificStartupOperation);
            return behavior;
        }

        public override IExecuteVersionSpecificStartupOperationBehavior CreateMinimumVersionBehavior()
        {
            var behavior = new ClientAPIMinimumVersionBehavior(this.VersionSpecificStartupOperation);
            return behavior;
        }

        public override IExecuteVersionSpecificStartupOperationBehavior CreateSingleUserBehavior()
        {
            var behavior = new ClientAPISingleUserBehavior(this.VersionSpecificStartupOperation);
            return behavior;
        }
    }

    
    /// <summary>
    /// Base class for client-API behaviors that holds the operation and a connection. The
    /// constructor does not set Connection, so it must be assigned afterwards, as the executor's
    /// constructor does. Subclasses supply Execute.
    /// </summary>
    public abstract class ClientAPIBehavior : IExecuteVersionSpecificStartupOperationBehavior
    {
        public abstract void Execute();

        public ClientAPIBehavior(IVersionSpecificStartupOperation operation)
        {
            this.Operation = operation;
        }
        public IVersionSpecificStartupOperation Operation { get;set;}

        public Connection Connection { get;set;}
    }
}
