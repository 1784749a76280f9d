/*
 * Checks a batch request to place contacts in a folder. Each contact id must be a company contact
 * id that names a firm contact, and then the folder id must be an address book id.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Validators;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.AddContactsToFolderImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class AddContactsToFolderTranslateValidator : BaseTranslateValidator
    {
        public void Validate(Parameters parameters)
        {
            // Contacts are checked one at a time, before the folder. The first contact that is not
            // a firm contact stops validation with the OnlyFirmContactsCanBeLinkedIntoFolders
            // error code.
            foreach (var firmContactId in parameters.FirmContactIds)
            {
                var vFirmContactId = ValidateDomainIdArgument(firmContactId, "ContactId", DomainId.IdType.CompanyContactId, RequiredIndicator.Required);
                // The ClassType of the validated id is what separates firm contacts from other
                // contacts sharing the company contact id type.
                if (vFirmContactId.ClassType != DomainId.DomainIdClassType.FirmContact)
                {
                    throw new SimpleErrorCodeException(ErrorCode.OnlyFirmContactsCanBeLinkedIntoFolders);
                }
            }

            ValidateDomainIdArgument(parameters.FolderId, "FolderId", DomainId.IdType.AddressBookId, RequiredIndicator.Required);
        }
    }
}
