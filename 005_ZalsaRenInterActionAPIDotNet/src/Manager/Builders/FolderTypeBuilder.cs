using System;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.Transport.Objects;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// A class for creating <see cref="FolderType"/> domain objects from passed in transport data.
    /// </summary>
    internal class FolderTypeBuilder : Builder, IFolderTypeBuilder
    {
        #region IBuilder<FolderTypeData,FolderType> Members

        /// <summary>
        /// Builds a <see cref="FolderType"/> from <see cref="FolderTypeData"/> passed in.
        /// </summary>
        /// <param name="folderTypeData"><see cref="FolderTypeData"/> to build <see cref="FolderType"/> from.</param>
        /// <returns>Built <see cref="FolderType"/> domain object.</returns>
        public FolderType BuildDomainObject(FolderTypeData folderTypeData)
        {
            // Building a folder type performs one folder class lookup through the connection and
            // takes the first match. An unknown class id throws when indexing [0].
            return new FolderType
            {
                Id = DomainId.Parse(folderTypeData.Id),
                Name = folderTypeData.Name,
                IsActive = folderTypeData.IsActive.GetValueOrDefault(),
                GroupIdForFolderCreation = ConvertUserGroupingToGroupId(folderTypeData.GroupingForFolderCreation),
                IsEnterpriseFolder = folderTypeData.IsEnterpriseFolder.GetValueOrDefault(),
                IsLargeFolder = folderTypeData.IsLargeFolder.GetValueOrDefault(),
                IsProject = folderTypeData.IsProject.GetValueOrDefault(),
                DisplayOrder = Convert.ToInt32(folderTypeData.DisplayOrder),
                FolderClass= this.Connection.Folders.FindFolderClasses(new FolderClassSearchCriteria() {Id=DomainId.Parse(folderTypeData.FolderClassId)})[0],
                IsSystem = folderTypeData.IsSystem
            };
        }

        /// <summary>
        /// Builds a <see cref="FolderTypeData"/> from a <see cref="FolderType"/> passed in.
        /// </summary>
        /// <param name="source"><see cref="FolderType"/> to build <see cref="FolderTypeData"/>.</param>
        /// <returns><see cref="FolderTypeData"/> built from the passed in <see cref="FolderType"/>.</returns>
        public FolderTypeData BuildTransportObject(FolderType source)
        {
            FolderTypeData transportObject = new FolderTypeData();

            transportObject.Id = source.Id.ToString();
            transportObject.Name = source.Name;
            transportObject.IsActive = source.IsActive;
            transportObject.GroupingForFolderCreation = ConvertGroupIdToUserGrouping(source.GroupIdForFolderCreation);
            transportObject.IsEnterpriseFolder = source.IsEnterpriseFolder;
            transportObject.IsLargeFolder = source.IsLargeFolder;
            transportObject.IsProject = source.IsProject;
            // DisplayOrder is sent as a string, matching what BuildDomainObject parses back. For
            // example, 3 is sent as "3".
            transportObject.DisplayOrder = source.DisplayOrder.ToString();
            // FolderClass must be set, because only its id is sent.
            transportObject.FolderClassId = source.FolderClass.Id.ToString();
            transportObject.IsSystem = source.IsSystem;

            return transportObject;
        }

        #endregion
    }
}
