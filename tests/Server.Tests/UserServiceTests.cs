using System.Linq;
using Xunit;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.Authentication.ConnectionService;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.SystemService;

namespace Server.Tests
{
    public class UserServiceTests
    {
        private static CoreSession SignIn()
        {
            var session = new CoreSession();
            session.OpenSession("jsmith", "Welcome1");
            CoreSessionCache.Instance.Add(session);
            return session;
        }

        private static string AddFirmContact(CoreSession session, string lastName)
        {
            return new CoreRequest(session).Directors.ContactDirector.AddContact(
                new ContactModel { FirstName = "Ann", LastName = lastName, ContactEntityType = ContactEntityTypeIndicator.Person }, ContactHookUp.None).FirmContactId.ToString();
        }

        [Fact]
        public void UserIsAddedLinkedGroupedProxiedAndDeactivated()
        {
            CoreSession session = SignIn();
            string token = session.Token;
            string contactId = AddFirmContact(session, "Hill");
            var added = new AddUserImpl().Execute(token, new AddUserImpl.Parameters { AddOptions = new UserAccountData { AccountName = "ahill", FirstName = "Ann", LastName = "Hill", Password = "Pw1", ContactId = contactId } });
            Assert.Equal(201, added.HttpStatusCode);
            string userId = added.UserId.ToString();

            new UpdateUserStatusImpl().Execute(token, new UpdateUserStatusImpl.Parameters { UserStatusOptions = new UserAccountStatusData { UserAccountName = "ahill", IsActiveAccount = false } });
            var user = new FindUsersImpl().Execute(token, new FindUsersImpl.Parameters { SearchCriteria = new UserSearchCriteriaData { AccountName = "ahill" } }).Users.Single();
            Assert.Equal(userId, user.Id);
            Assert.Equal(contactId, user.FirmContactId);
            Assert.False(user.IsActive);

            new UpdateUserGroupAssociationImpl().Execute(token, new UpdateUserGroupAssociationImpl.Parameters { AssociationData = new UserGroupAssociationData { UserId = userId, GroupName = "Administrators", AssociationAction = "Add" } });
            var group = new FindGroupsImpl().Execute(token, new FindGroupsImpl.Parameters { SearchCriteria = new GroupSearchCriteriaData { Id = "2002" } }).Groups.Single();
            Assert.Contains(userId, group.UserIds);

            new UpdateUserProxyAssociationImpl().Execute(token, new UpdateUserProxyAssociationImpl.Parameters { AssociationOptions = new UserProxyAssociationData { UserId = userId, ProxyUserAccountName = "mjones", AssociationAction = "Add" } });
            var proxies = new FindProxyUsersImpl().Execute(token, new FindProxyUsersImpl.Parameters { UserId = userId, ProxyUse = "IsAProxyFor", IncludeProxiesWithNoFirmContact = true });
            Assert.Equal("mjones", proxies.Users.Single().AccountName);

            string otherContactId = AddFirmContact(session, "Moor");
            new AssociateUserToFirmPersonnelContactImpl().Execute(token, new AssociateUserToFirmPersonnelContactImpl.Parameters { AssociatedContactOptions = new AssociatedContactForUserData { UserId = userId, ContactId = otherContactId } });
            var linked = new FindUsersImpl().Execute(token, new FindUsersImpl.Parameters { SearchCriteria = new UserSearchCriteriaData { ContactId = otherContactId } });
            Assert.Equal("ahill", linked.Users.Single().AccountName);
        }

        [Fact]
        public void UserChangesAreRefused()
        {
            string token = SignIn().Token;
            Assert.Throws<MissingArgumentException>(() => new AddUserImpl().Execute(token, new AddUserImpl.Parameters { AddOptions = new UserAccountData { AccountName = "bdoe", FirstName = "B", LastName = "Doe" } }));
            var unknown = Assert.Throws<SimpleErrorCodeException>(() => new UpdateUserStatusImpl().Execute(token, new UpdateUserStatusImpl.Parameters { UserStatusOptions = new UserAccountStatusData { UserAccountName = "nobody" } }));
            Assert.Equal(ErrorCode.GetMeaning(ErrorCode.InvalidUserAccountName), unknown.Message);
        }

        [Fact]
        public void FolderClassesTypesAndTemplatesAreFoundByTheirCriteria()
        {
            string token = SignIn().Token;
            var classes = new FindFolderClassesImpl().Execute(token, new FindFolderClassesImpl.Parameters { SearchCriteria = new FolderClassSearchCriteriaData() });
            Assert.Equal(new[] { "Marketing List", "Working List" }, classes.FolderClasses.Select(c => c.Name));
            var matterClass = new GetFolderClassImpl().Execute(token, new FindFolderClassesImpl.Parameters { SearchCriteria = new FolderClassSearchCriteriaData { Id = "3", IncludeProjectFolderClasses = true } });
            Assert.True(matterClass.FolderClasses.Single().IsProject);

            var types = new FindFolderTypesImpl().Execute(token, new FindFolderTypesImpl.Parameters { SearchCriteria = new FolderTypeSearchCriteriaData { IncludeInactive = true } });
            Assert.Equal(new[] { "1", "2", "3", "5" }, types.FolderTypes.Select(t => t.Id));
            var templates = new FindFolderTemplatesImpl().Execute(token, new FindFolderTemplatesImpl.Parameters { SearchCriteria = new FolderTemplateSearchCriteriaData { FolderClassId = "2" } });
            Assert.Equal("Holiday cards", templates.FolderTemplates.Single().Name);
            var template = new GetFolderTemplateImpl().Execute(token, new FindFolderTemplatesImpl.Parameters { SearchCriteria = new FolderTemplateSearchCriteriaData { Id = "1" } });
            Assert.Equal("3", template.FolderTemplates.Single().FolderTypeId);

            Assert.Throws<InputIdNotFoundInDatabaseException>(() => new GetFolderTypeImpl().Execute(token, new FindFolderTypesImpl.Parameters { SearchCriteria = new FolderTypeSearchCriteriaData { Id = "99" } }));
        }
    }
}
