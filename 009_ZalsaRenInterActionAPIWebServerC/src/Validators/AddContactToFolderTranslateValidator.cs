/*
 * Requires both ids of a single add-contact-to-folder request: the contact id as a company contact
 * id and the folder id as an address book id. No class-type check is made here.
 * AddContactsToFolderTranslateValidator, by contrast, also insists that each id belongs to a firm
 * contact.
 */
using ZalsaRen.InterAction.API.Core.Validators;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.AddContactToFolderImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
      public class AddContactToFolderTranslateValidator : BaseTranslateValidator
      {
            public void Validate(Parameters parameters)
            {
                  // Both ids are required, as in the multi-contact folder request.
                  ValidateDomainIdArgument(parameters.FirmContactId, "ContactId",
                        Interface.Foundation.Common.DomainId.IdType.CompanyContactId, RequiredIndicator.Required);
                  ValidateDomainIdArgument(parameters.FolderId, "FolderId",
                        Interface.Foundation.Common.DomainId.IdType.AddressBookId, RequiredIndicator.Required);
            }
      }
}
