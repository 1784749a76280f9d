/*
 * Checks a request to move contacts into a folder. The contact id list must be present and
 * non-empty, and each entry must be a required Cnt id. The folder id must be present and must be a
 * Cne id.
 */
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Validators;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.MoveContactsToFolderImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class MoveContactsToFolderTranslateValidator : BaseTranslateValidator
    {
        public void Validate(Parameters parameters)
        {
            if (parameters.ContactIds == null || parameters.ContactIds.Count == 0)
            {
                MissingArgumentException.Throw("contactIds");
            }
            foreach (var contactId in parameters.ContactIds)
            {
                // Every entry is reported under the same name contactId, so an error does not say
                // which position in the list failed.
                this.ValidateDomainIdArgument(
                    contactId,
                    "contactId",
                    Interface.Foundation.Common.DomainId.IdType.Cnt,
                    RequiredIndicator.Required);
            }

            // Null and empty folder ids are both reported as missing here, before the type check.
            if (string.IsNullOrEmpty(parameters.FolderId))
            {
                MissingArgumentException.Throw("folderId");
            }
            this.ValidateDomainIdArgument(
                    parameters.FolderId,
                    "folderId",
                    Interface.Foundation.Common.DomainId.IdType.Cne,
                    RequiredIndicator.Required);
        }
    }
}
