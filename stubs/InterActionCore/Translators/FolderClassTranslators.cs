// Stands in for the core's folder class, type and template overloads of ServerObjectTranslator
// (ZalsaRen.InterAction.API.Core.Translators): their core models to 008 transport objects.
using System.Collections.Generic;
using System.Linq;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Core.Translators
{
    public static partial class ServerObjectTranslator
    {
        public static List<FolderClassData> TranslateToTransportList(List<FolderClassModel> models)
        {
            return models.Select(c => new FolderClassData
            {
                Id = c.Id.ToString(),
                Name = c.Name,
                PluralName = c.PluralName,
                IsActive = c.IsActive,
                IsProject = c.IsProject,
                IsSystem = c.IsSystem
            }).ToList();
        }

        public static List<FolderTypeData> TranslateToTransportList(List<FolderTypeModel> models)
        {
            return models.Select(t => new FolderTypeData
            {
                Id = t.Id.ToString(),
                FolderClassId = t.FolderClassId.ToString(),
                Name = t.Name,
                IsActive = t.IsActive,
                IsEnterpriseFolder = t.IsEnterpriseFolder,
                IsLargeFolder = t.IsLargeFolder,
                IsProject = t.IsProject,
                DisplayOrder = t.DisplayOrder.ToString(),
                IsSystem = t.IsSystem,
                GroupingForFolderCreation = ServerObjectTranslator.TranslateGrouping(t.GroupIdForFolderCreation)
            }).ToList();
        }

        public static List<FolderTemplateData> TranslateToTransportList(List<FolderTemplateModel> models)
        {
            return models.Select(t => new FolderTemplateData
            {
                Id = t.Id.ToString(),
                FolderClassId = t.FolderClassId.ToString(),
                FolderTypeId = t.FolderTypeId.ToString(),
                Name = t.Name,
                Description = t.Description,
                PersonCompanyAllowed = t.PersonCompanyAllowed,
                IsLargeFolder = t.IsLargeFolder,
                IsFlagUsed = t.IsFlagUsed,
                IsInitiallyFlagged = t.IsInitiallyFlagged,
                FlagDescription = t.FlagDescription
            }).ToList();
        }
    }
}
