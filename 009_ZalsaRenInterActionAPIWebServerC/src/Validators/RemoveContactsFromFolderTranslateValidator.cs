/*
 * Checks a request to take contacts out of a folder. Each listed contact id must parse as a
 * required system id of the firm contact class, and the folder id must be a required report id.
 */
using Foundation = Interface.Foundation.Common;

using CoreException = ZalsaRen.InterAction.API.Core.Exceptions;
using CrmService = ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.RemoveContactsFromFolderImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
   public class RemoveContactsFromFolderTranslateValidator : BaseTranslateValidator
   {
      #region Validators

      public void Validate(CrmService.Parameters parameters)
      {
         foreach (var contactId in parameters.FirmContactIds)
         {
            var parsedContactId = ValidateDomainIdArgument(
               contactId,
               "ContactId",
               Foundation.DomainId.IdType.SystemId,
               Core.Validators.RequiredIndicator.Required);
            // The first id of any other class stops validation with an error code. With an empty
            // list, only the folder id is checked.
            if (parsedContactId.ClassType != Foundation.DomainId.DomainIdClassType.FirmContact)
            {
               throw new CoreException.SimpleErrorCodeException(Common.ErrorCode.OnlyFirmContactsCanBeLinkedIntoFolders);
            }
         }
         ValidateDomainIdArgument(
            parameters.FolderId,
            "FolderId",
            Foundation.DomainId.IdType.ReportId,
            Core.Validators.RequiredIndicator.Required);
      }

      #endregion
   }
}
