// Stands in for the core's folder model (ZalsaRen.InterAction.API.Core.Models): the folder fields the
// folder director and 009's folder services read and set.
using System.Collections.Generic;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.Core.Models
{
    public class FolderModel : ModelObject<DomainId>
    {
        public DomainId FolderId { get => Id; set => Id = value; }
        public string Name { get; set; }
        public string Description { get; set; }
        public DomainId OwnerId { get; set; }
        public string PersonCompanyAllowed { get; set; }
        public DomainId FolderTypeId { get; set; }
        public DomainId FolderClassId { get; set; }
        public bool IsEnterpriseFolder { get; set; }
        public string CreateDateTime { get; set; }
        public DomainId CreateId { get; set; }
        public List<FolderAccessorWithFlagsData> AccessRightsList { get; set; }
        /// <summary>True for a folder that holds the firm's personnel.</summary>
        public bool IsFirmPersonnelFolder { get; set; }
        /// <summary>Which predefined folder this is; null for a folder added by a user.</summary>
        public PredefinedFolder? PredefinedFolder { get; set; }
    }

    /// <summary>The accessors given rights on a new folder, as the request sent them.</summary>
    public class FolderAccessRightsModel
    {
        public List<FolderAccessorWithFlagsData> AccessRightsList { get; set; }
    }

    public class FolderSearchCriteriaModel
    {
        public FolderSearchCriteriaModel()
        {
        }

        public FolderSearchCriteriaModel(FolderSearchCriteriaData data)
        {
            if (data == null)
            {
                return;
            }
            Id = string.IsNullOrEmpty(data.Id) ? null : DomainId.Parse(data.Id);
            Name = data.Name;
            FolderTypeId = string.IsNullOrEmpty(data.FolderTypeId) ? null : DomainId.Parse(data.FolderTypeId);
            FolderClassId = string.IsNullOrEmpty(data.FolderClassId) ? null : DomainId.Parse(data.FolderClassId);
            IsFrequentlyUsed = data.IsFrequentlyUsed;
            IsEnterpriseFolder = data.IsEnterpriseFolder;
            PredefinedFolder = string.IsNullOrEmpty(data.PredefinedFolder) ? (PredefinedFolder?)null
                : ExtensibleEnum<PredefinedFolder>.Parse(data.PredefinedFolder);
        }

        public DomainId Id { get; set; }
        public string Name { get; set; }
        public DomainId FolderTypeId { get; set; }
        public DomainId FolderClassId { get; set; }
        public bool? IsFrequentlyUsed { get; set; }
        public bool? IsEnterpriseFolder { get; set; }
        public PredefinedFolder? PredefinedFolder { get; set; }
        /// <summary>Only the folders this contact is in.</summary>
        public DomainId FirmContactId { get; set; }
    }

    public class FolderReturnOptionsModel
    {
        public FolderReturnOptionsModel()
        {
        }

        public FolderReturnOptionsModel(FolderReturnOptionsData data)
        {
            IncludeTotalCount = data.IncludeTotalCount;
        }

        public bool? IncludeTotalCount { get; set; }
        public bool? IncludeQueryResults { get; set; }
        public bool? IncludeAdditionalFieldDefinitions { get; set; }
        public bool? IncludeDataChangeManagementConfiguration { get; set; }
        public bool? IncludeFlagDescriptions { get; set; }
    }

    /// <summary>What the logged-in user may do in one folder.</summary>
    public class UserFolderAccessRightsModel
    {
        public DomainId FolderId { get; set; }
        public FolderAccessFlagsData UserFolderAccessFlags { get; set; }
        public bool CanDeleteFolder { get; set; }
    }
}
