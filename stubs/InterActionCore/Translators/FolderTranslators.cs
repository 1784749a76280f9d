// Stands in for the core's folder overloads of ServerObjectTranslator (ZalsaRen.InterAction.API.Core.Translators):
// folders and folder access rights copied between their 008 transport classes and the core models.
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Core.Translators
{
    public static partial class ServerObjectTranslator
    {
        public static FolderModel Translate(FolderData data, ActionType action)
        {
            return new FolderModel
            {
                FolderId = action == ActionType.Add || string.IsNullOrEmpty(data.Id) ? null : DomainId.Parse(data.Id),
                Name = data.Name,
                Description = data.Description,
                OwnerId = string.IsNullOrEmpty(data.OwnerId) ? null : DomainId.Parse(data.OwnerId),
                PersonCompanyAllowed = data.PersonCompanyAllowed,
                FolderTypeId = string.IsNullOrEmpty(data.FolderTypeId) ? null : DomainId.Parse(data.FolderTypeId),
                FolderClassId = string.IsNullOrEmpty(data.FolderClassId) ? null : DomainId.Parse(data.FolderClassId),
                IsEnterpriseFolder = data.IsEnterpriseFolder
            };
        }

        public static FolderAccessRightsModel Translate(FolderAccessRightsData data)
        {
            return new FolderAccessRightsModel { AccessRightsList = data.AccessRightsList };
        }

        public static FolderAccessRightsData Translate(FolderAccessRightsModel model)
        {
            return new FolderAccessRightsData { AccessRightsList = model.AccessRightsList };
        }

        public static List<FolderData> Translate(List<FolderModel> folders)
        {
            return folders.Select(f => new FolderData
            {
                Id = f.FolderId?.ToString(),
                Name = f.Name,
                Description = f.Description,
                OwnerId = f.OwnerId?.ToString(),
                PersonCompanyAllowed = f.PersonCompanyAllowed,
                FolderTypeId = f.FolderTypeId?.ToString(),
                FolderClassId = f.FolderClassId?.ToString(),
                IsEnterpriseFolder = f.IsEnterpriseFolder,
                CreateDateTime = f.CreateDateTime,
                CreateId = f.CreateId?.ToString()
            }).ToList();
        }
    
        public static List<UserFolderAccessRightsData> TranslateToTransportList(List<UserFolderAccessRightsModel> rights)
        {
            return rights.Select(r => new UserFolderAccessRightsData
            {
                FolderId = r.FolderId.ToString(),
                UserFolderAccessFlags = r.UserFolderAccessFlags,
                CanDeleteFolder = r.CanDeleteFolder
            }).ToList();
        }
    }
}
