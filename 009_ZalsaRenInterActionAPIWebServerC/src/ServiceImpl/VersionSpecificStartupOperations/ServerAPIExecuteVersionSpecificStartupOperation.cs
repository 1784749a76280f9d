using Interface.Foundation.Common.VersionSpecificStartupOperations;
using ZalsaRen.InterAction.API.Core;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.VersionSpecificStartupOperations
{
	/// <summary>
	/// Runs a version-specific startup operation on the server. It routes each kind of operation to
	/// its matching ServerAPI behavior.
	/// </summary>
	public class ServerAPIExecuteVersionSpecificStartupOperation : ExecuteVersionSpecificStartupOperation
	{
		private CoreRequest m_request;

		#region Constructors

		/// <summary>
		/// The constructor for the class.
		/// </summary>
		/// <param name="model"></param>
		public ServerAPIExecuteVersionSpecificStartupOperation(IVersionSpecificStartupOperation model, CoreRequest request)
			: base(model)
		{
			// The cast assumes every behavior the base class creates derives from
			// ServerAPIBehavior. Each Create method below guarantees that.
			m_request = request;

			// Send the request to the behaviors
			((ServerAPIBehavior)Behavior).Request = request;
		}

		#endregion

		#region Methods

		/// <summary>
		/// see the base class
		/// </summary>
		/// <returns></returns>
		public override IExecuteVersionSpecificStartupOperationBehavior CreateDisplayMessageBehavior()
		{
			// Each factory wraps the same operation. The request is attached afterwards in the
			// constructor, not here.
			return new ServerAPIDisplayMessageBehavior(VersionSpecificStartupOperation);
		}

		/// <summary>
		/// see the base class
		/// </summary>
		/// <returns></returns>
		public override IExecuteVersionSpecificStartupOperationBehavior CreateExecuteProgramBehavior()
		{
			return new ServerAPIExecuteProgramBehavior(VersionSpecificStartupOperation);
		}

		/// <summary>
		/// see the base class
		/// </summary>
		/// <returns></returns>
		public override IExecuteVersionSpecificStartupOperationBehavior CreateExitInterActionBehavior()
		{
			return new ServerAPIExitInterActionBehavior(VersionSpecificStartupOperation);
		}

		/// <summary>
		/// see the base class
		/// </summary>
		/// <returns></returns>
		public override IExecuteVersionSpecificStartupOperationBehavior CreateMinimumVersionBehavior()
		{
			return new ServerAPIMinimumVersionBehavior(VersionSpecificStartupOperation);
		}

		/// <summary>
		/// see the base class
		/// </summary>
		/// <returns></returns>
		public override IExecuteVersionSpecificStartupOperationBehavior CreateSingleUserBehavior()
		{
			return new ServerAPISingleUserBehavior(VersionSpecificStartupOperation);
		}

		#endregion

	}
}
