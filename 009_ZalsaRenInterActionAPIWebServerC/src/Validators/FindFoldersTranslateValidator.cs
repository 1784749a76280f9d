/*
 * Checks a folder search, and criteria are required. Folder type, folder class and contact type
 * ids are checked as Activity-type ids, the folder's own id as FolderClass, and the firm contact
 * id as a Contact id whose class type must be FirmContact. The optional PredefinedFolder must be a
 * PredefinedFolder value, and the sort context is checked against FolderSortFields when return
 * options are sent.
 */
using Imp = ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.FindFoldersImpl;
using C = ZalsaRen.InterAction.API.Common.Enumeration;

using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class FindFoldersTranslateValidator : BaseTranslateValidator
    {
        public void Validate(Imp.Parameters parameters)
        {
            // check search criteria
            var requestData = parameters.SearchCriteria;

            if (requestData == null)
            {
                MissingArgumentException.Throw("ServerFolderSearchCriteria");
            }

            // sc reads the same SearchCriteria as requestData, and every field name reported below
            // is prefixed with ServerFolderSearchCriteria.
            var sc = parameters.SearchCriteria;

            //Check for valid FolderTypeId
            ValidateDomainIdArgument(sc.FolderTypeId, "ServerFolderSearchCriteria.FolderTypeId", DomainId.IdType.Activity, RequiredIndicator.Optional);

            //Check the FolderId
            ValidateDomainIdArgument(sc.Id, "ServerFolderSearchCriteria.FolderId", DomainId.IdType.FolderClass, RequiredIndicator.Optional);

            //Check for valid FolderClassId
            ValidateDomainIdArgument(sc.FolderClassId, "ServerFolderSearchCriteria.FolderClassId", DomainId.IdType.Activity, RequiredIndicator.Optional);
          
            //Check for valid ContactTypeId
            ValidateDomainIdArgument(sc.ContactTypeId, "ServerFolderSearchCriteria.ContactTypeId", DomainId.IdType.Activity, RequiredIndicator.Optional);

            //Check the FirmContactId
            var firmContactId = ValidateDomainIdArgument(sc.FirmContactId, "ServerFolderSearchCriteria.FirmContactId", DomainId.IdType.Contact, RequiredIndicator.Optional);
            // Passing the Contact kind check is not enough: any class type other than FirmContact
            // is rejected under the FirmContactId name, while a null result skips this test.
            if (firmContactId != null && firmContactId.ClassType != DomainId.DomainIdClassType.FirmContact)
            {
                InvalidArgumentException.Throw("ServerFolderSearchCriteria.FirmContactId");
            }

            //Check for valid PredefinedFolder
            ValidateEnumeratedTypeArgument<C.PredefinedFolder>(sc.PredefinedFolder, "ServerFolderSearchCriteria.PredefinedFolder", RequiredIndicator.Optional);

            //ValidateSortContextObject
            if (parameters.ReturnOptions != null)
            {
                this.ValidateSortContext<C.FolderSortFields>(parameters.ReturnOptions.SortContext);
            }
        }
    }
}
