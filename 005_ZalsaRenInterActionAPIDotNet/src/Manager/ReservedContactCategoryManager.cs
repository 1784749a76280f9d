using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Properties;
using ZalsaRen.InterAction.API.Common;
using Interface.Foundation.Common.PerformanceMeasure;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
	/// <summary>
	/// Contains methods used to access the reserved ContactCategory entities held in the Contact Manager system.
	/// </summary>
	public class ReservedContactCategoryManager:BaseManager
	{
		/// <summary>
		/// Constructor for the ReservedContactCategoryManager.
		/// </summary>
		/// <param name="connection"> object that represents a specific Connection instance for a user</param>
		public ReservedContactCategoryManager(Connection connection)
			: base(connection)
        { 
        }

		/// <summary>
		/// This method is no longer used and has not been removed in Typhoon to keep backwards compatibility. It marks all Reserved ContactCategory cache dirty.
		/// </summary>
		public void RefreshCache()
        {
			// Kept for callers; it marks the shared category cache dirty, which holds both
			// reserved and user-defined categories.
			PerformanceMeasure.ExecuteAndAggregate(Layer.ManagerCall, "ReservedContactCategoryManager.RefreshCache()", () =>
			{
            	//Refresh the ContactCategory Cache i.e includes both Reserved and User defined Contact Categories
				CurrentConnection.ContactCategoryCache.SetToDirty();
			});
        }
	}
}
