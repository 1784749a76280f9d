// Stands in for the core's folder class, folder type and folder template models and their search criteria
// (ZalsaRen.InterAction.API.Core.Models): the fields 009's folder lookups read and send back.
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.Core.Models
{
    public class FolderClassModel
    {
        public DomainId Id { get; set; }
        public string Name { get; set; }
        public string PluralName { get; set; }
        public bool IsActive { get; set; }
        public bool IsProject { get; set; }
        public bool IsSystem { get; set; }
    }

    public class FolderTypeModel
    {
        public DomainId Id { get; set; }
        public DomainId FolderClassId { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; }
        public bool IsEnterpriseFolder { get; set; }
        public bool IsLargeFolder { get; set; }
        public bool IsProject { get; set; }
        public int DisplayOrder { get; set; }
        public bool IsSystem { get; set; }
        /// <summary>The group whose members may create folders of the type; null: every user.</summary>
        public DomainId GroupIdForFolderCreation { get; set; }
    }

    public class FolderTemplateModel
    {
        public DomainId Id { get; set; }
        public DomainId FolderClassId { get; set; }
        public DomainId FolderTypeId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string PersonCompanyAllowed { get; set; }
        public bool IsLargeFolder { get; set; }
        public bool IsFlagUsed { get; set; }
        public bool IsInitiallyFlagged { get; set; }
        public string FlagDescription { get; set; }
    }

    public class FolderClassSearchCriteriaModel
    {
        public FolderClassSearchCriteriaModel(FolderClassSearchCriteriaData data)
        {
            Id = string.IsNullOrEmpty(data.Id) ? null : DomainId.Parse(data.Id);
            IncludeInactive = data.IncludeInactive ?? false;
            IncludeProjectFolderClasses = data.IncludeProjectFolderClasses ?? false;
        }

        public DomainId Id { get; }
        public bool IncludeInactive { get; }
        public bool IncludeProjectFolderClasses { get; }
    }

    public class FolderTypeSearchCriteriaModel
    {
        public FolderTypeSearchCriteriaModel(FolderTypeSearchCriteriaData data)
        {
            Id = string.IsNullOrEmpty(data.Id) ? null : DomainId.Parse(data.Id);
            IncludeInactive = data.IncludeInactive ?? false;
            IncludeProjectFolderTypes = data.IncludeProjectFolderTypes ?? false;
        }

        public DomainId Id { get; }
        public bool IncludeInactive { get; }
        public bool IncludeProjectFolderTypes { get; }
    }

    public class FolderTemplateSearchCriteriaModel
    {
        public FolderTemplateSearchCriteriaModel(FolderTemplateSearchCriteriaData data)
        {
            Id = string.IsNullOrEmpty(data.Id) ? null : DomainId.Parse(data.Id);
            FolderClassId = string.IsNullOrEmpty(data.FolderClassId) ? null : DomainId.Parse(data.FolderClassId);
        }

        public DomainId Id { get; }
        public DomainId FolderClassId { get; }
    }
}
