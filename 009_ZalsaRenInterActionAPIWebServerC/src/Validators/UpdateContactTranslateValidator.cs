/*
 * Validates a contact update. It sets both the action and the detailed action to their
 * update-contact values and passes them, with the contact, to the inherited two-argument Validate.
 */
using CrmService = ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.UpdateContactImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
   /// <summary>
   /// Translate validator for services:
   /// UpdateContact.
   /// </summary>
   public class UpdateContactTranslateValidator : ContactTranslateValidator
   {
      #region Validators

      /// <summary>
      /// Validates UpdateContact request.
      /// </summary>
      public void Validate(CrmService.Parameters request)
      {
         // Unlike the activity type validators, this one sets the detailed action as well.
         Core.Models.ActionContext actionContext = new Core.Models.ActionContext
         {
            Action = Core.Models.ActionType.Update,
            DetailedAction = Core.Models.DetailedActionType.UpdateContact,
         };

         Validate(request.Contact, actionContext);
      }

      #endregion
   }
}
