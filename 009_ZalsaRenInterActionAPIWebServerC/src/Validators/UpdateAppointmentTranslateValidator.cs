/*
 * Checks an appointment update request in the same order as the activity update check. The
 * appointment must be present, its update action must be valid and not do-nothing, and its id must
 * be a required category id.
 */
using TransportCommonEnumeration = ZalsaRen.InterAction.API.Common.Enumeration;
using CoreModel = ZalsaRen.InterAction.API.Core.Models;
using CoreValidator = ZalsaRen.InterAction.API.Core.Validators;
using CoreException = ZalsaRen.InterAction.API.Core.Exceptions;
using CrmService = ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ReservedCRMService.UpdateAppointmentImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
   /// <summary>
   /// Translate validator for services:
   /// Update.
   /// </summary>
   public class UpdateAppointmentTranslateValidator : BaseTranslateValidator
   {
      #region Validators

      /// <summary>
      /// Validates update request.
      /// </summary>
      public void Validate(CrmService.Parameters parameters)
      {
         // Checked first because each later step reads fields of the appointment.
         if (parameters.Appointment == null)
         {
            throw new CoreException.MissingArgumentException { ArgumentName = "Appointment" };
         }

         TransportCommonEnumeration.UpdateActionIndicator updateActionFromRequest;
         bool isSearchUpdate;
         ValidateEnumeratedTypeArgument(
               parameters.Appointment.UpdateAction,
               "Appointment.UpdateAction",
               CoreValidator.RequiredIndicator.Required,
               out updateActionFromRequest,
               out isSearchUpdate);

         // Do-nothing is refused with its own error code, so the request is stopped before the id
         // is examined.
         if (updateActionFromRequest == TransportCommonEnumeration.UpdateActionIndicator.DoNothing)
         {
            throw new CoreException.SimpleErrorCodeException(Common.ErrorCode.UpdateWithAllDoNothing);
         }

			// Reached only when the update action has passed, so an id error never hides an action
			// error.
			ValidateDomainIdArgument(
				parameters.Appointment.Id,
				"Appointment.Id",
				Interface.Foundation.Common.DomainId.IdType.CategoryId,
				CoreValidator.RequiredIndicator.Required);

			//context
			var actionContext = new CoreModel.ActionContext()
			{
				Action = CoreModel.ActionType.Update
			};
      }

      #endregion
   }
}
