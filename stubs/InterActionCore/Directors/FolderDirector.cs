// Stands in for the core's FolderDirector (ZalsaRen.InterAction.API.Core.Directors): folders held in
// memory by id, and each user's frequently used folders, so that what one call adds the next one finds; the
// core's FolderSecurityDirector, which reads a folder's access list; and its UpdateFolderValidator
// (ZalsaRen.InterAction.API.Core.Validators), which checks a folder id against them.
using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Data;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class CoreDirectors
    {
        public FolderDirector FolderDirector => new FolderDirector(m_Request);

        public FolderSecurityDirector FolderSecurityDirector => new FolderSecurityDirector();
    }

    public class FolderSecurityDirector
    {
        /// <summary>The access list the folder was added with; an unknown id throws.</summary>
        public FolderAccessRightsModel GetAllFolderAccessItemsByFolderId(DomainId folderId)
        {
            FolderModel folder = FolderDirector.Folders.Get(folderId);
            if (folder == null)
            {
                InputIdNotFoundInDatabaseException.Throw("FolderId", folderId);
            }
            return new FolderAccessRightsModel { AccessRightsList = folder.AccessRightsList ?? new List<FolderAccessorWithFlagsData>() };
        }
    }

    public class FolderDirector
    {
        internal static readonly ModelStore<FolderModel> Folders = PredefinedFolders();

        /// <summary>The frequently used folders of each user, keyed by user id.</summary>
        private static readonly Dictionary<DomainId, List<DomainId>> MyFolders = new Dictionary<DomainId, List<DomainId>>();

        private readonly CoreRequest m_Request;

        public FolderDirector(CoreRequest request)
        {
            m_Request = request;
        }

        /// <summary>The folders held at start: the predefined ones of [PredefinedFolders] (the public people and companies).</summary>
        private static ModelStore<FolderModel> PredefinedFolders()
        {
            var store = new ModelStore<FolderModel>();
            foreach (var row in CoreDataStore.GetSection("PredefinedFolders"))
            {
                string[] values = row.Value.Split(',').Select(v => v.Trim()).ToArray();
                DomainId typeId = DomainId.Parse(values[2]);
                string[] type = CoreDataStore.GetSetting("FolderTypes", typeId.ToString()).Split(',').Select(v => v.Trim()).ToArray();
                store.Put(DomainId.Parse(row.Key), new FolderModel
                {
                    FolderId = DomainId.Parse(row.Key),
                    PredefinedFolder = (PredefinedFolder)Enum.Parse(typeof(PredefinedFolder), values[0]),
                    Name = values[1],
                    FolderTypeId = typeId,
                    FolderClassId = DomainId.Parse(type[0]),
                    IsEnterpriseFolder = bool.Parse(type[3]),
                    PersonCompanyAllowed = values[3],
                    OwnerId = DomainId.Parse(values[4])
                });
            }
            return store;
        }

        /// <summary>Set by the caller before AddFolder.</summary>
        public bool OKToAddContactTypes { get; set; }

        public class FindFoldersResult
        {
            public List<FolderModel> Folders { get; set; }
            public int? TotalCount { get; set; }
            public bool HasAnotherPage { get; set; }
        }

        /// <summary>Adds the folder and sets its new id on the model.</summary>
        public void AddFolder(FolderModel folder, FolderAccessRightsModel accessRights, DomainId folderTemplateId)
        {
            folder.CreateId = m_Request.Session.UserIDAsDomainId;
            folder.CreateDateTime = DateTime.Now.ToString("s");
            folder.AccessRightsList = accessRights?.AccessRightsList;
            folder.IsFirmPersonnelFolder = folder.FolderTypeId == InterActionConstants.FolderTypeId.Personnel;
            folder.FolderId = Folders.Add(folder, n => new DomainId(n, 1));
        }

        public FindFoldersResult FindFolders(FolderSearchCriteriaModel criteria, FolderReturnOptionsModel returnOptions, PagingOptionsModel pagingOptions, SimpleSortModel sortContext)
        {
            List<DomainId> mine;
            lock (MyFolders)
            {
                mine = MyFolderIds().ToList();
            }
            IEnumerable<FolderModel> found = Folders.All().Where(f =>
                (criteria.Id == null || criteria.Id.Equals(f.FolderId))
                && (string.IsNullOrEmpty(criteria.Name) || (f.Name ?? "").IndexOf(criteria.Name, StringComparison.OrdinalIgnoreCase) >= 0)
                && (criteria.FolderTypeId == null || criteria.FolderTypeId.Equals(f.FolderTypeId))
                && (criteria.FolderClassId == null || criteria.FolderClassId.Equals(f.FolderClassId))
                && (criteria.IsEnterpriseFolder == null || criteria.IsEnterpriseFolder == f.IsEnterpriseFolder)
                && (criteria.PredefinedFolder == null || criteria.PredefinedFolder == f.PredefinedFolder)
                && (criteria.IsFrequentlyUsed == null || criteria.IsFrequentlyUsed == mine.Contains(f.FolderId))
                && (criteria.FirmContactId == null || ContactDirector.IsInFolder(criteria.FirmContactId, f.FolderId)));
            List<FolderModel> sorted = sortContext != null ? sortContext.Sort(found) : found.OrderBy(f => f.Name).ToList();
            bool hasAnotherPage = false;
            if (pagingOptions != null)
            {
                pagingOptions.FillInDefaultValues(m_Request);
            }
            List<FolderModel> page = pagingOptions != null ? pagingOptions.PageItems(sorted, out hasAnotherPage) : sorted;
            return new FindFoldersResult
            {
                Folders = page,
                TotalCount = returnOptions?.IncludeTotalCount == true ? sorted.Count : (int?)null,
                HasAnotherPage = hasAnotherPage
            };
        }

        /// <summary>Replaces the stored folder's fields with the model's; its creation stamp stays.</summary>
        public void UpdateFolder(FolderModel folder)
        {
            FolderModel stored = Folders.Get(folder.FolderId);
            if (stored == null)
            {
                InputIdNotFoundInDatabaseException.Throw("FolderId", folder.FolderId);
            }
            folder.CreateId = stored.CreateId;
            folder.CreateDateTime = stored.CreateDateTime;
            folder.IsFirmPersonnelFolder = stored.IsFirmPersonnelFolder;
            folder.AccessRightsList = stored.AccessRightsList;
            Folders.Put(folder.FolderId, folder);
        }

        /// <summary>
        /// The logged-in user's rights in each folder (every folder when no ids are given): the folder's owner or
        /// creator may do everything; another user has the flags the folder's access list gives that user, if any.
        /// </summary>
        public List<UserFolderAccessRightsModel> GetMyFolderAccessRights(List<DomainId> folderIds)
        {
            DomainId userId = m_Request.Session.UserIDAsDomainId;
            string userEntityId = m_Request.Session.UserID.ToString();
            var rights = new List<UserFolderAccessRightsModel>();
            foreach (FolderModel folder in folderIds == null ? Folders.All() : folderIds.Select(id => Folders.Get(id)).Where(f => f != null))
            {
                bool isOwner = userId != null && (userId.Equals(folder.OwnerId) || userId.Equals(folder.CreateId));
                FolderAccessFlagsData flags = isOwner ? AllowAll() : (folder.AccessRightsList ?? new List<FolderAccessorWithFlagsData>())
                    .Where(a => a.UserGroupingAccessor != null && a.UserGroupingAccessor.EntityId == userEntityId
                        && ExtensibleEnum<UserGroupingType>.Parse(a.UserGroupingAccessor.Type) == UserGroupingType.User)
                    .Select(a => a.AccessFlags).FirstOrDefault() ?? new FolderAccessFlagsData();
                rights.Add(new UserFolderAccessRightsModel { FolderId = folder.FolderId, UserFolderAccessFlags = flags, CanDeleteFolder = isOwner });
            }
            return rights;
        }

        private static FolderAccessFlagsData AllowAll()
        {
            var flags = new FolderAccessFlagsData();
            foreach (var property in typeof(FolderAccessFlagsData).GetProperties().Where(p => p.PropertyType == typeof(bool?)))
            {
                property.SetValue(flags, true);
            }
            return flags;
        }

        public void DeleteFolder(DomainId folderId, DeleteActionIndicator deleteAction)
        {
            if (!Folders.Remove(folderId))
            {
                InputIdNotFoundInDatabaseException.Throw("FolderId", folderId);
            }
            lock (MyFolders)
            {
                foreach (List<DomainId> ids in MyFolders.Values)
                {
                    ids.RemoveAll(id => id.Equals(folderId));
                }
            }
        }

        /// <summary>Adds the folders to the logged-in user's frequently used folders; each folder must exist.</summary>
        public void AddToMyFolders(List<DomainId> folderIds)
        {
            foreach (DomainId folderId in folderIds)
            {
                if (Folders.Get(folderId) == null)
                {
                    InputIdNotFoundInDatabaseException.Throw("FolderId", folderId);
                }
            }
            lock (MyFolders)
            {
                List<DomainId> mine = MyFolderIds();
                mine.AddRange(folderIds.Where(id => !mine.Contains(id)));
            }
        }

        public void RemoveFolderFromFrequentlyUsed(List<DomainId> folderIds)
        {
            lock (MyFolders)
            {
                MyFolderIds().RemoveAll(folderIds.Contains);
            }
        }

        public List<DomainId> FindFirmPersonnelFolderIds()
        {
            return Folders.All().Where(f => f.IsFirmPersonnelFolder).Select(f => f.FolderId).ToList();
        }

        private List<DomainId> MyFolderIds()
        {
            DomainId userId = m_Request.Session.UserIDAsDomainId;
            List<DomainId> mine;
            if (!MyFolders.TryGetValue(userId, out mine))
            {
                MyFolders[userId] = mine = new List<DomainId>();
            }
            return mine;
        }
    }
}

namespace ZalsaRen.InterAction.API.Core.Validators
{
    public class UpdateFolderValidator
    {
        public UpdateFolderValidator(CoreRequest request)
        {
        }

        /// <summary>Throws when no folder has the id.</summary>
        public void ValidateFolderId(DomainId folderId, string argumentName)
        {
            if (Directors.FolderDirector.Folders.Get(folderId) == null)
            {
                InputIdNotFoundInDatabaseException.Throw(argumentName, folderId);
            }
        }
    }
}
