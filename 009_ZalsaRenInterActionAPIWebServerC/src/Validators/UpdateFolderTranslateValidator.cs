/*
 * Checks a folder update request field by field, in the order written. The folder must be present,
 * and its update action must be valid and not do-nothing. Its id must be a required report id, its
 * folder type and owner required category ids, its name a required string, and its person/company
 * setting a required enum value. An extended contact type is checked only when one is supplied.
 */
using CoreException = ZalsaRen.InterAction.API.Core.Exceptions;
using CoreValidator = ZalsaRen.InterAction.API.Core.Validators;
using CrmService = ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.UpdateFolderImpl;
using Foundation = Interface.Foundation.Common;
using UpdateActionIndicatorType = ZalsaRen.InterAction.API.Common.Enumeration.UpdateActionIndicator;
using PersonCompanyAllowedIndicatorType = ZalsaRen.InterAction.API.Common.Enumeration.Data.PersonCompanyAllowedIndicator;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
   /// <summary>
   /// Translate validator for services:
   /// Update.
   /// </summary>
   public class UpdateFolderTranslateValidator : BaseTranslateValidator
   {
      #region Validators

      /// <summary>
      /// Validates update request.
      /// </summary>
      public void Validate(CrmService.Parameters request)
      {
         if (request.Folder == null)
         {
            throw new CoreException.MissingArgumentException { ArgumentName = "Folder" };
         }

         UpdateActionIndicatorType updateAction;
         bool isSearchUpdate;
         ValidateEnumeratedTypeArgument(
               request.Folder.UpdateAction, "Folder.UpdateAction", CoreValidator.RequiredIndicator.Required,
               out updateAction, out isSearchUpdate);

         // Do-nothing is refused before any id is looked at, so it is reported even when other
         // fields are also wrong.
         if (updateAction == UpdateActionIndicatorType.DoNothing)
         {
            throw new CoreException.SimpleErrorCodeException(Common.ErrorCode.UpdateWithAllDoNothing);
         }

         // The folder id is checked as a report id, while the type and owner ids below are checked
         // as category ids.
         ValidateDomainIdArgument(
            request.Folder.Id, "Folder.Id", Foundation.DomainId.IdType.ReportId, CoreValidator.RequiredIndicator.Required);
         ValidateDomainIdArgument(
            request.Folder.FolderTypeId, "Folder.FolderTypeId", Foundation.DomainId.IdType.CategoryId, CoreValidator.RequiredIndicator.Required);
         ValidateStringArgument(
            request.Folder.Name, "Folder.Name", CoreValidator.RequiredIndicator.Required);
         ValidateDomainIdArgument(
            request.Folder.OwnerId, "Folder.OwnerId", Foundation.DomainId.IdType.CategoryId, CoreValidator.RequiredIndicator.Required);
         ValidateEnumeratedTypeArgument<PersonCompanyAllowedIndicatorType>(
            request.Folder.PersonCompanyAllowed,
            "Folder.PersonCompanyAllowed",
            CoreValidator.RequiredIndicator.Required);

         // A missing extended block or an empty contact type id is accepted. Only a non-empty id
         // is validated, and then as required.
         if (request.Folder.ContactTypeExtended != null && !string.IsNullOrEmpty(request.Folder.ContactTypeExtended.ContactTypeId))
         {
            ValidateDomainIdArgument(
               request.Folder.ContactTypeExtended.ContactTypeId,
               "Folder.ContactTypeExtended.ContactTypeId",
               Foundation.DomainId.IdType.CategoryId,
               CoreValidator.RequiredIndicator.Required);
         }
      }

      #endregion
   }
}
