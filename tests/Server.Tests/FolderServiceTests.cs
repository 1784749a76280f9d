using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService;

namespace Server.Tests
{
    public class FolderServiceTests
    {
        [Fact]
        public void FolderIsAddedFoundAndDeleted()
        {
            var session = new CoreSession();
            session.OpenSession("jsmith", "Welcome1");
            CoreSessionCache.Instance.Add(session);
            string token = session.Token;

            string id = new AddFolderImpl().Execute(token, new AddFolderImpl.Parameters { Folder = new FolderData { Name = "Litigators", FolderTypeId = "3", OwnerId = "1", PersonCompanyAllowed = "CompanyOnly" } }).FolderId;
            var found = new FindFoldersImpl().Execute(token, new FindFoldersImpl.Parameters { SearchCriteria = new FolderSearchCriteriaData { Name = "litig" } });
            Assert.Equal(id, found.Folders.Single().Id);
            var rights = new GetMyFolderAccessRightsImpl().Execute(token, new GetMyFolderAccessRightsImpl.Parameters { FolderIds = new List<string> { id } });
            Assert.True(rights.CurrentUserAccessRights.Single().CanDeleteFolder);

            new DeleteFolderImpl().Execute(token, new DeleteFolderImpl.Parameters { FolderId = id });
            var after = new FindFoldersImpl().Execute(token, new FindFoldersImpl.Parameters { SearchCriteria = new FolderSearchCriteriaData { Name = "Litigators" } });
            Assert.Empty(after.Folders);
        }
    }
}
