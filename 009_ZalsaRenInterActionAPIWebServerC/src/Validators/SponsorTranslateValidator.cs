/*
 * Checks one sponsor entry against an action context. Unless the detailed action is delete-all,
 * the contact id is parsed as an optional system id and an id of the user contact class is
 * refused. The folder and sponsor ids are then checked as optional report ids, the user id as an
 * optional category id, and the update action as an optional enum value.
 */
using CoreModel = ZalsaRen.InterAction.API.Core.Models;
using CoreValidator = ZalsaRen.InterAction.API.Core.Validators;
using CoreException = ZalsaRen.InterAction.API.Core.Exceptions;
using Foundation = Interface.Foundation.Common;
using TransportCommonEnumeration = ZalsaRen.InterAction.API.Common.Enumeration;
using TransportObject = ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{

   /// <summary>
   /// Sponsor service validator.
   /// </summary>
   public class SponsorTranslateValidator : BaseTranslateValidator
   {
      #region Validators

      /// <summary>
      /// Validate sponsor
      /// </summary>
      public void Validate(TransportObject.SponsorData sponsor, CoreModel.ActionContext actionContext)
      {
         // Under delete-all the contact id is skipped entirely, so neither its format nor its
         // class is examined.
         if (actionContext.DetailedAction != CoreModel.DetailedActionType.DeleteAll)
         {
            var parsedContactId = ValidateDomainIdArgument(
                sponsor.ContactId,
                "Sponsor.ContactId",
                Foundation.DomainId.IdType.SystemId,
                CoreValidator.RequiredIndicator.Optional);
            // Only the user contact class is refused here; any other parsed class passes this
            // test.
            if (parsedContactId.ClassType == Foundation.DomainId.DomainIdClassType.UserContact)
            {
               CoreException.InvalidArgumentMustBeAFirmContactIdException.Throw("Sponsor.ContactId");
            }
         }

         // The checks from here on run for every action, delete-all included.
         ValidateDomainIdArgument(
            sponsor.FolderId,
            "Sponsor.FolderId",
            Foundation.DomainId.IdType.ReportId,
            CoreValidator.RequiredIndicator.Optional);
         ValidateDomainIdArgument(
            sponsor.Id,
            "Sponsor.Id",
            Foundation.DomainId.IdType.ReportId,
            CoreValidator.RequiredIndicator.Optional);
         ValidateDomainIdArgument(
            sponsor.UserId,
            "Sponsor.UserId",
            Foundation.DomainId.IdType.CategoryId,
            CoreValidator.RequiredIndicator.Optional);

         ValidateEnumeratedTypeArgument<TransportCommonEnumeration.UpdateActionIndicator>(
            sponsor.UpdateAction,
            "Sponsor.UpdateAction",
            CoreValidator.RequiredIndicator.Optional);
      }

      #endregion
   }
}
