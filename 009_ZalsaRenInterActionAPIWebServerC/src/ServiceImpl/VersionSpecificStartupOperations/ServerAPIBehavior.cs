/*
 * Base for the Server API startup-operation behaviors, holding the operation given at construction
 * and a CoreRequest that creators assign afterwards, before calling Execute.
 */
using Interface.Foundation.Common.VersionSpecificStartupOperations;
using ZalsaRen.InterAction.API.Core;


namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.VersionSpecificStartupOperations
{
	public abstract class ServerAPIBehavior : IExecuteVersionSpecificStartupOperationBehavior
	{
		public abstract void Execute();

		public ServerAPIBehavior(IVersionSpecificStartupOperation operation)
		{
			Operation = operation;
		}

		public IVersionSpecificStartupOperation Operation { get; set; }

		public CoreRequest Request { get; set; }
	}
}
