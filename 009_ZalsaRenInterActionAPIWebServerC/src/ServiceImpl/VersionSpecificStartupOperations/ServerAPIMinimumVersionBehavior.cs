using Interface.Foundation.Common.VersionSpecificStartupOperations;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.VersionSpecificStartupOperations
{
	public class ServerAPIMinimumVersionBehavior : ServerAPIBehavior
	{

		public ServerAPIMinimumVersionBehavior(IVersionSpecificStartupOperation operation)
			: base(operation)
		{
		}

		/// <summary>
		/// Notification happens first, before the instance is marked and the throw, so the message
		/// is logged even though Execute never returns normally.
		/// </summary>
		public override void Execute()
		{
			// Start the server version specific startup operation display message behavior 
			ServerAPIDisplayMessageBehavior behavior = new ServerAPIDisplayMessageBehavior(Operation) { Request = Request };			
			behavior.Execute();

			// mark the server instance for incorrect version
			BaseServiceImpl.IncorrectVersion = true;

			// throw the error so the user can react accordingly.
			throw new SimpleErrorCodeException(ErrorCode.ServerAPINotAppropriateVersion);
		}
	}
}
