/*
 * Checks a request to remove unlinked attendees. The appointment id must be a required category
 * id, and the attendee ids must be a non-empty list of category ids.
 */
using Foundation = Interface.Foundation.Common;

using CrmService = ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.DeleteUnlinkedAttendeeImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
   /// <summary>
   /// Translate validator for services:
   /// RemoveUnlinkedAttendee.
   /// </summary>
   public class RemoveUnlinkedAttendeeTranslateValidator : BaseTranslateValidator
   {
      #region Validators

      /// <summary>
      /// Validates RemoveUnlinkedAttendeee request.
      /// </summary>
      public void Validate(CrmService.Parameters parameters)
      {
         ValidateDomainIdArgument(parameters.AppointmentId,
            "AppointmentId",
            Foundation.DomainId.IdType.CategoryId,
            Core.Validators.RequiredIndicator.Required);

         // Runs after the appointment check, so a bad appointment id is reported even when the
         // attendee list is also wrong.
         ValidateNonEmptyDomainIdListArgument(parameters.AttendeeIds,
            "AttendeeIds",
            Foundation.DomainId.IdType.CategoryId,
            Core.Validators.RequiredIndicator.Required);
      }

      #endregion
   }
}
