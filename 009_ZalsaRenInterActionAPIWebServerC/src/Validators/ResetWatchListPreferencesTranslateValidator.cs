/*
 * Checks a watch list preference reset request. Its only rule is that the user id is present and
 * valid as a category id, enforced through the inherited helper.
 */
using Foundation = Interface.Foundation.Common;

using TM = ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.ResetWatchListPreferencesImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
	/// <summary>
	/// Translate validator for services:
	/// ResetWatchListPreferences.
	/// </summary>
	public class ResetWatchListPreferencesTranslateValidator : BaseTranslateValidator
	{
		#region Validators

		/// <summary>
		/// Validates ResetWatchListPreferences request.
		/// </summary>
		public void Validate(TM.Parameters parameters)
		{
			ValidateDomainIdArgument(
				parameters.UserId,
				"UserId",
				Foundation.DomainId.IdType.CategoryId,
				Core.Validators.RequiredIndicator.Required);
		}

		#endregion
	}
}
