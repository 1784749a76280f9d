/*
 * Validates an activity type update. It builds an action context marked as an update and passes
 * it, with the activity type, to the inherited two-argument Validate.
 */
using CrmService = ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.UpdateActivityTypeImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
   /// <summary>
   /// Translate validator for services:
   /// UpdateActivityType.
   /// </summary>
   public class UpdateActivityTypeTranslateValidator : ActivityTypeTranslateValidator
   {
      #region Validators

      /// <summary>
      /// Validates UpdateActivityType request.
      /// </summary>
      public void Validate(CrmService.Parameters parameters)
      {
         // The detailed action is left at its default here.
         Core.Models.ActionContext actionContext = new Core.Models.ActionContext
         {
            Action = Core.Models.ActionType.Update
         };

         Validate(parameters.ActivityType, actionContext);
      }

      #endregion
   }
}
