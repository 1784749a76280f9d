/*
 * Checks an add-folder request before it is passed on. The folder's type, person/company setting,
 * name and owner are required. Access-rights entries are checked one at a time, and a template id
 * is optional. Validate reads parameters.Folder, runs the field checks, and hands the access
 * rights to ValidateAccessRights. Both methods report failures through the inherited base-class
 * helpers or the exception helpers, under dotted names such as "Folder.OwnerId".
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    using ZalsaRen.InterAction.API.Common;
    using ZalsaRen.InterAction.API.Common.Enumeration;
    using ZalsaRen.InterAction.API.Common.Enumeration.Data;
    using ZalsaRen.InterAction.API.Core.Exceptions;
    using ZalsaRen.InterAction.API.Core.Validators;
    using ZalsaRen.InterAction.API.Transport.Objects;
    using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.AddFolderImpl;

    using Interface.Foundation.Common;

    /// <summary>
    /// Validation rules for AddFolder.
    /// </summary>
    public class AddFolderTranslateValidator : BaseTranslateValidator
    {
        /// <summary>
        /// Validate request parameters against rules.
        /// </summary>
        /// <param name="parameters">
        /// The parameters to validate.
        /// </param>
        public void Validate(Parameters parameters)
        {
            // The folder is used at once with no null check, so the calls below rely on the
            // request carrying a folder object.
            FolderData folder = parameters.Folder;

            this.ValidateDomainIdArgument(folder.FolderTypeId, "Folder.FolderTypeId", DomainId.IdType.Backoffice, RequiredIndicator.Required);
            this.ValidateEnumeratedTypeArgument<PersonCompanyAllowedIndicator>(folder.PersonCompanyAllowed, "Folder.PersonCompanyAllowed", RequiredIndicator.Required);
            this.ValidateStringArgument(folder.Name, "Folder.Name", RequiredIndicator.Required);
            this.ValidateDomainIdArgument(folder.OwnerId, "Folder.OwnerId", DomainId.IdType.Backoffice, RequiredIndicator.Required);
            // Access rights are checked between the owner and the template; a null rights object
            // or a null list passes without error.
            this.ValidateAccessRights(parameters.AccessRights);
            // The template id is checked as a SystemRecord id and is Optional, unlike the required
            // Backoffice ids above. It is read from parameters, not from the folder, but is
            // reported as "Folder.FolderTemplateId".
            this.ValidateDomainIdArgument(parameters.FolderTemplateId, "Folder.FolderTemplateId", DomainId.IdType.SystemRecord, RequiredIndicator.Optional);
        }

        /// <summary>
        /// Validates the access rights security object.
        /// </summary>
        /// <param name="accessRights">The access rights object.</param>
        public void ValidateAccessRights(FolderAccessRightsData accessRights)
        {
            if (accessRights == null)
            {
                return;
            }

            if (accessRights.AccessRightsList == null)
            {
                return;
            }

            // Example: a FirmGroup entry passes the enum and allowed-type checks and needs no id,
            // while a User entry must also carry an Int32 EntityId.
            foreach (FolderAccessorWithFlagsData folderAccessorInfo in accessRights.AccessRightsList)
            {
                this.ValidateEnumeratedTypeArgument<AccessorType>(folderAccessorInfo.UserGroupingAccessor.Type, "Folder.AccessRights.AccessorType", RequiredIndicator.Required);
                // The type string is parsed a second time as UserGroupingType, a different enum
                // from the AccessorType checked above, and the rules below compare against that
                // parsed value.
                UserGroupingType accessorType = ExtensibleEnum<UserGroupingType>.Parse(folderAccessorInfo.UserGroupingAccessor.Type);
                // Only FirmGroup, User and PersonalGroup are accepted; any other parsed value is
                // reported as an invalid "Folder.AccessRights.AccessorType".
                if (accessorType != UserGroupingType.FirmGroup && accessorType != UserGroupingType.User && accessorType != UserGroupingType.PersonalGroup)
                {
                    InvalidArgumentException.Throw("Folder.AccessRights.AccessorType");
                }

                // FirmGroup entries skip this step, so only user and personal-group accessors must
                // name an Int32 entity id.
                if (accessorType == UserGroupingType.User || accessorType == UserGroupingType.PersonalGroup)
                {
                    this.ValidateInt32Argument(folderAccessorInfo.UserGroupingAccessor.EntityId, "Folder.AccessRights.AccessorId", RequiredIndicator.Required);
                }
            }
        }
    }
}
