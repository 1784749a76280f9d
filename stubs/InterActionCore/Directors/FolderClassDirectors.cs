// Stands in for the core's FolderClassDirector, FolderTypeDirector and FolderTemplateDirector: the folder
// classes, types and templates of the [FolderClasses], [FolderTypes] and [FolderTemplates] sections of
// InterActionCore.data, searched in memory.
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Models;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class CoreDirectors
    {
        public FolderClassDirector FolderClassDirector => new FolderClassDirector();

        public FolderTypeDirector FolderTypeDirector => new FolderTypeDirector();

        public FolderTemplateDirector FolderTemplateDirector => new FolderTemplateDirector();
    }

    public class FolderClassDirector
    {
        internal static List<FolderClassModel> All()
        {
            return ReferenceData.Rows("FolderClasses").Select(r => new FolderClassModel
            {
                Id = DomainId.Parse(r[0]),
                Name = r[1],
                PluralName = r[2],
                IsActive = bool.Parse(r[3]),
                IsProject = bool.Parse(r[4]),
                IsSystem = bool.Parse(r[5])
            }).ToList();
        }

        /// <summary>The class of the id; else active, non-project classes unless the criteria include the others; all when there are none.</summary>
        public List<FolderClassModel> FindFolderClasses(FolderClassSearchCriteriaModel criteria)
        {
            return All().Where(c => criteria == null || (criteria.Id != null ? c.Id == criteria.Id
                : (c.IsActive || criteria.IncludeInactive) && (!c.IsProject || criteria.IncludeProjectFolderClasses))).OrderBy(c => c.Name).ToList();
        }
    }

    public class FolderTypeDirector
    {
        /// <summary>The type of the id; else active, non-project types unless the criteria include the others; all when there are none.</summary>
        public List<FolderTypeModel> FindFolderTypes(FolderTypeSearchCriteriaModel criteria)
        {
            Dictionary<DomainId, FolderClassModel> classes = FolderClassDirector.All().ToDictionary(c => c.Id);
            return ReferenceData.Rows("FolderTypes").Select(r => new FolderTypeModel
            {
                Id = DomainId.Parse(r[0]),
                FolderClassId = DomainId.Parse(r[1]),
                Name = r[2],
                IsActive = bool.Parse(r[3]),
                IsEnterpriseFolder = bool.Parse(r[4]),
                IsLargeFolder = bool.Parse(r[5]),
                DisplayOrder = int.Parse(r[6]),
                IsSystem = bool.Parse(r[7]),
                GroupIdForFolderCreation = r.Length > 8 && r[8].Length > 0 ? DomainId.Parse(r[8]) : null,
                IsProject = classes[DomainId.Parse(r[1])].IsProject
            }).Where(t => criteria == null || (criteria.Id != null ? t.Id == criteria.Id
                : (t.IsActive || criteria.IncludeInactive) && (!t.IsProject || criteria.IncludeProjectFolderTypes))).OrderBy(t => t.DisplayOrder).ToList();
        }
    }

    public class FolderTemplateDirector
    {
        public List<FolderTemplateModel> FindFolderTemplates(FolderTemplateSearchCriteriaModel criteria)
        {
            return ReferenceData.Rows("FolderTemplates").Select(r => new FolderTemplateModel
            {
                Id = DomainId.Parse(r[0]),
                FolderClassId = DomainId.Parse(r[1]),
                FolderTypeId = DomainId.Parse(r[2]),
                Name = r[3],
                Description = r[4],
                PersonCompanyAllowed = r[5],
                IsLargeFolder = bool.Parse(r[6]),
                IsFlagUsed = bool.Parse(r[7]),
                IsInitiallyFlagged = bool.Parse(r[8]),
                FlagDescription = r[9]
            }).Where(t => criteria == null || ((criteria.Id == null || t.Id == criteria.Id)
                && (criteria.FolderClassId == null || t.FolderClassId == criteria.FolderClassId))).OrderBy(t => t.Name).ToList();
        }
    }
}
