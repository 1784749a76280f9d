using Interface.Foundation.Common.VersionSpecificStartupOperations;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.VersionSpecificStartupOperations
{
	public class ServerAPIExitInterActionBehavior : ServerAPIBehavior
	{
		public ServerAPIExitInterActionBehavior(IVersionSpecificStartupOperation operation)
			: base(operation)
		{
		}

		/// <summary>
		/// Exiting is not possible server-side, so this reuses the minimum-version behavior, which
		/// notifies and then throws. The Request is passed on.
		/// </summary>
		public override void Execute()
		{
			// The user should get a notification so they can decide what to do.
			ServerAPIMinimumVersionBehavior behavior = new ServerAPIMinimumVersionBehavior(Operation) { Request = Request };
			behavior.Execute();
		}
	}
}
