/*
 * Calls the folder service implementations directly, without HTTP. Each *Impl.Execute gets the
 * token of a signed-in core session, and the test takes one folder through creation, search,
 * access rights, membership and deletion. The contacts for the folder are created through the core
 * contact director on the same session, and their firm contact ids are then added to the folder.
 * After deletion, folder lookups must come back empty and folder-scoped calls must throw
 * InvalidFolderId.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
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
            // These are the steps of CoreSignIn.SignIn, written out because the session object
            // itself is needed below to build a CoreRequest. It must be in CoreSessionCache before
            // any Impl gets the token.
            var session = new CoreSession();
            session.OpenSession("jsmith", "Welcome1");
            CoreSessionCache.Instance.Add(session);
            string token = session.Token;

            string id = new AddFolderImpl().Execute(token, new AddFolderImpl.Parameters { Folder = new FolderData { Name = "Litigators", FolderTypeId = "3", OwnerId = "1", PersonCompanyAllowed = "Both" } }).FolderId;
            // A lowercase fragment of the name must find the folder, which needs a
            // case-insensitive partial match; Single fails if any other folder also matches.
            var found = new FindFoldersImpl().Execute(token, new FindFoldersImpl.Parameters { SearchCriteria = new FolderSearchCriteriaData { Name = "litig" } });
            Assert.Equal(id, found.Folders.Single().Id);
            var rights = new GetMyFolderAccessRightsImpl().Execute(token, new GetMyFolderAccessRightsImpl.Parameters { FolderIds = new List<string> { id } });
            Assert.True(rights.CurrentUserAccessRights.Single().CanDeleteFolder);
            var director = new CoreRequest(session).Directors.ContactDirector;
            // One person and one company are added with no hook-up, and their firm contact ids
            // become strings for the folder parameters.
            var members = new List<string> { director.AddContact(new ContactModel { LastName = "Litt", ContactEntityType = ContactEntityTypeIndicator.Person }, ContactHookUp.None).FirmContactId.ToString(),
                director.AddContact(new ContactModel { CompanyName = "Litt LLP", ContactEntityType = ContactEntityTypeIndicator.Company }, ContactHookUp.None).FirmContactId.ToString() };
            new AddContactsToFolderImpl().Execute(token, new AddContactsToFolderImpl.Parameters { FolderId = id, FirmContactIds = members });
            // Adding one contact with FolderId unset must throw MissingArgumentException naming
            // FolderId.
            Assert.Equal("FolderId", Assert.Throws<MissingArgumentException>(() => new AddContactToFolderImpl().Execute(token, new AddContactToFolderImpl.Parameters { FirmContactId = members[0] })).ArgumentName);
            // Limiting the search to companies in the folder leaves only the second member.
            var inFolder = new FindContactsImpl.Parameters { SearchCriteria = new ContactSearchCriteriaData { FolderId = id, ContactEntityType = "Company" } };
            Assert.Equal(members[1], new FindContactsImpl().Execute(token, inFolder).Contacts.Single().Id);
            Assert.Equal("Public People", new GetPublicPeopleFolderImpl().Execute(token, new FindFoldersImpl.Parameters()).Folders.Single().Name);

            new DeleteFolderImpl().Execute(token, new DeleteFolderImpl.Parameters { FolderId = id });
            var after = new FindFoldersImpl().Execute(token, new FindFoldersImpl.Parameters { SearchCriteria = new FolderSearchCriteriaData { Name = "Litigators" } });
            Assert.Empty(after.Folders);
            // Once the folder is deleted, its id is refused with InvalidFolderId both by contact
            // search and by adding contacts, rather than giving an empty result.
            Assert.Equal(ErrorCode.InvalidFolderId, Assert.Throws<SimpleErrorCodeException>(() => new FindContactsImpl().Execute(token, inFolder)).ErrorCode);
            Assert.Equal(ErrorCode.InvalidFolderId, Assert.Throws<SimpleErrorCodeException>(() => new AddContactsToFolderImpl().Execute(token, new AddContactsToFolderImpl.Parameters { FolderId = id, FirmContactIds = members })).ErrorCode);
        }
    }
}
