/*
 * Validates an activity type group update. It wraps the group in an action context marked as an
 * update and hands both to the inherited two-argument Validate.
 */
using CrmService = ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.UpdateActivityTypeGroupImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
   /// <summary>
   /// Translate validator for services:
   /// UpdateActivityTypeGroup.
   /// </summary>
   public class UpdateActivityTypeGroupTranslateValidator : ActivityTypeGroupTranslateValidator
   {
      #region Validators

      /// <summary>
      /// Validates UpdateActivityTypeGroup request.
      /// </summary>
      public void Validate(CrmService.Parameters request)
      {
         // Only the action is set; the detailed action keeps its default value.
         Core.Models.ActionContext actionContext = new Core.Models.ActionContext
         {
            Action = Core.Models.ActionType.Update
         };

         Validate(request.ActivityTypeGroup, actionContext);
      }

      #endregion
   }
}
