namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
	/// <summary>
	/// Inherits every project option unchanged, so project settings apply to account plans as they
	/// stand.
	/// </summary>
	public class AccountPlanReturnOptions : ProjectReturnOptions
	{
		// Currently has no unique members
	}
}
