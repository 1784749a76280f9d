using Interface.Foundation.Common.VersionSpecificStartupOperations;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.VersionSpecificStartupOperations
{
	public class ServerAPISingleUserBehavior : ServerAPIBehavior
	{
		public ServerAPISingleUserBehavior(IVersionSpecificStartupOperation operation)
			: base(operation)
		{
		}

		/// <summary>
		/// Sets a static flag that applies to the whole process. It is set only here and never
		/// reset.
		/// </summary>
		public override void Execute()
		{
			//this property is a switch that does two things:
			// 1 - allows Server API service requests to execute beyond VSSO stages (only available for minimum version stage)
			// 2 - allows Server API service requests to set some Mirror Cache settings, that will otherwise throw an error (can be set at any time)
			BaseServiceImpl.SingleUserMode = true;
		}
	}
}
