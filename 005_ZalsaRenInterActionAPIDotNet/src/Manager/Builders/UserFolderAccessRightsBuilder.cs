/*
 * Builds the internal folder access rights object from UserFolderAccessRightsData.
 */
using System;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal class UserFolderAccessRightsBuilder : Builder
    {

        /// <summary>
        /// FolderId becomes the Id, and the static FolderAccessRightsBuilder decodes the access
        /// flags into FolderRights. The two boolean flags are copied as they are.
        /// </summary>
        public UserFolderAccessRightsInternal BuildDomainObject(UserFolderAccessRightsData data)
        {
            return new UserFolderAccessRightsInternal()
            {
                Id = DomainId.Parse(data.FolderId),
                CanDeleteFolder = data.CanDeleteFolder,
                DataChangeManagementApplies = data.DataChangeManagementApplies,
                FolderRights = FolderAccessRightsBuilder.BuildFolderAccessDomainObject(data.UserFolderAccessFlags)
            };

        }


        public virtual UserFolderAccessRightsData BuildTransportObject(UserFolderAccessRights source)
        {
            throw new NotImplementedException();
        }
    }
}
