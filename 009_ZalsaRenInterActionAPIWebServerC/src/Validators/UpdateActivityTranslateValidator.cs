/*
 * Checks an activity update request. The activity must be present, its update action must be a
 * valid value other than do-nothing, and its id must be a required category id.
 */
using CoreException = ZalsaRen.InterAction.API.Core.Exceptions;
using CoreValidator = ZalsaRen.InterAction.API.Core.Validators;
using UpdateActionIndicatorType = ZalsaRen.InterAction.API.Common.Enumeration.UpdateActionIndicator;
using CrmService = ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.UpdateActivityImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
   /// <summary>
   /// Translate validator for services:
   /// Update.
   /// </summary>
   public class UpdateActivityTranslateValidator : BaseTranslateValidator
   {
      #region Validators

      /// <summary>
      /// Validates update request.
      /// </summary>
      public void Validate(CrmService.Parameters parameters)
      {
         // The null test must come first because every later check reads through the activity.
         if (parameters.Activity == null)
         {
            throw new CoreException.MissingArgumentException { ArgumentName = "Activity" };
         }

         UpdateActionIndicatorType updateActionFromRequest;
         bool isSearchUpdate;
         ValidateEnumeratedTypeArgument(
               parameters.Activity.UpdateAction,
               "Activity.UpdateAction",
               CoreValidator.RequiredIndicator.Required,
               out updateActionFromRequest,
               out isSearchUpdate);

         // A do-nothing action is rejected with a dedicated error code rather than passing through
         // as an empty update.
         if (updateActionFromRequest == UpdateActionIndicatorType.DoNothing)
         {
            throw new CoreException.SimpleErrorCodeException(Common.ErrorCode.UpdateWithAllDoNothing);
         }

         // The id is checked last, so a do-nothing request with a bad id reports the do-nothing
         // error first.
         ValidateDomainIdArgument(
            parameters.Activity.Id,
            "Activity.Id",
            Interface.Foundation.Common.DomainId.IdType.CategoryId,
            CoreValidator.RequiredIndicator.Required);
      }

      #endregion
   }
}
