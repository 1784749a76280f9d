/*
 * Checks that a harvest notification request carries a notification id and that the id passes the
 * Int32 argument check.
 */
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Validators;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.HarvestNotificationImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
	/// <summary>
	/// Parameters validator for  <see cref="ServiceImpl.CRMService.HarvestNotificationImpl">HarvestNotificationImpl service method.</see>
	/// </summary>
	/// <remarks>
	/// <para>This class has no dependencies.</para>
	/// </remarks>
	public class HarvestNotificationTranslateValidator : BaseTranslateValidator
	{
		public void Validate(Parameters parameters)
		{
            // The null case is raised here directly, so ValidateInt32Argument only sees an id that
            // is present.
            if (parameters.NotificationId == null)
            {
                throw new MissingArgumentException { ArgumentName = "notificationId" };
            }

		    this.ValidateInt32Argument(parameters.NotificationId, "notificationId", RequiredIndicator.Required);
		}
	}
}
