/*
 * Exercises user administration and several lookup and settings services of the core adapter by
 * calling their implementation classes directly. A local SignIn returns the cached CoreSession
 * itself, not just its token, so tests can build a CoreRequest and add firm contacts straight
 * through the contact director. The long user test takes one new account through deactivation,
 * group and proxy links and a change of firm contact, checking each step with a find. The other
 * tests pair finds on seeded data with the exceptions their services throw for missing, unknown or
 * malformed input. Expected names, ids and orders are those of the seeded core data.
 */
using System;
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
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.Authentication.ConnectionService;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.SystemService;

namespace Server.Tests
{
    public class UserServiceTests
    {
        /// <summary>
        /// Opens a session and adds it to the shared cache, where the service classes resolve the
        /// token passed to Execute.
        /// </summary>
        private static CoreSession SignIn()
        {
            var session = new CoreSession();
            session.OpenSession("jsmith", "Welcome1");
            CoreSessionCache.Instance.Add(session);
            return session;
        }

        /// <summary>
        /// Adds a person contact through the core director with no hook-up and returns its firm
        /// contact id as a string.
        /// </summary>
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
            // The new account is linked to the contact just added; a created user is reported with
            // status 201.
            var added = new AddUserImpl().Execute(token, new AddUserImpl.Parameters { AddOptions = new UserAccountData { AccountName = "ahill", FirstName = "Ann", LastName = "Hill", Password = "Pw1", ContactId = contactId } });
            Assert.Equal(201, added.HttpStatusCode);
            string userId = added.UserId.ToString();

            // Status is changed by account name, not by id.
            new UpdateUserStatusImpl().Execute(token, new UpdateUserStatusImpl.Parameters { UserStatusOptions = new UserAccountStatusData { UserAccountName = "ahill", IsActiveAccount = false } });
            var user = new FindUsersImpl().Execute(token, new FindUsersImpl.Parameters { SearchCriteria = new UserSearchCriteriaData { AccountName = "ahill" } }).Users.Single();
            Assert.Equal(userId, user.Id);
            Assert.Equal(contactId, user.FirmContactId);
            Assert.False(user.IsActive);
            var signIn = new AuthenticateInterActionSessionImpl.Parameters { AccountName = "ahill", Password = "Pw1" };
            // Authentication takes no token; a deactivated account with its correct password comes
            // back as an invalid-login error code rather than an exception.
            Assert.Equal(ErrorCode.AuthenticateInvalidLogin, new AuthenticateInterActionSessionImpl().Execute(signIn).ErrorCode);

            // Groups are joined by name; the lookup below by id 2002 expects the new user there,
            // so that id belongs to the group named here.
            new UpdateUserGroupAssociationImpl().Execute(token, new UpdateUserGroupAssociationImpl.Parameters { AssociationData = new UserGroupAssociationData { UserId = userId, GroupName = "Administrators", AssociationAction = "Add" } });
            var group = new FindGroupsImpl().Execute(token, new FindGroupsImpl.Parameters { SearchCriteria = new GroupSearchCriteriaData { Id = "2002" } }).Groups.Single();
            Assert.Contains(userId, group.UserIds);

            new UpdateUserProxyAssociationImpl().Execute(token, new UpdateUserProxyAssociationImpl.Parameters { AssociationOptions = new UserProxyAssociationData { UserId = userId, ProxyUserAccountName = "mjones", AssociationAction = "Add" } });
            // IsAProxyFor, with accounts lacking a firm contact included, lists the second seeded
            // account added just above.
            var proxies = new FindProxyUsersImpl().Execute(token, new FindProxyUsersImpl.Parameters { UserId = userId, ProxyUse = "IsAProxyFor", IncludeProxiesWithNoFirmContact = true });
            Assert.Equal("mjones", proxies.Users.Single().AccountName);

            string otherContactId = AddFirmContact(session, "Moor");
            // Relinking to a second contact replaces the first: both the find by the new contact
            // id and the contact returned with the user show the second one.
            new AssociateUserToFirmPersonnelContactImpl().Execute(token, new AssociateUserToFirmPersonnelContactImpl.Parameters { AssociatedContactOptions = new AssociatedContactForUserData { UserId = userId, ContactId = otherContactId } });
            var linked = new FindUsersImpl().Execute(token, new FindUsersImpl.Parameters { SearchCriteria = new UserSearchCriteriaData { ContactId = otherContactId } });
            Assert.Equal("ahill", linked.Users.Single().AccountName);
            var withContact = new FindUsersImpl().Execute(token, new FindUsersImpl.Parameters { SearchCriteria = new UserSearchCriteriaData { AccountName = "ahill" }, ReturnOptions = new UserReturnOptionsData { IncludeContact = true } });
            Assert.Equal("Moor", withContact.Users.Single().FirmContact.LastName);
            var mjones = new CoreSession();
            // The proxy account signs in with its own session, and GetProxyFor, called with that
            // token, answers with the new user's current firm contact.
            mjones.OpenSession("mjones", "Spring2024");
            CoreSessionCache.Instance.Add(mjones);
            Assert.Equal(otherContactId, new GetProxyForImpl().Execute(mjones.Token, new GetProxyForImpl.Parameters { ProxyUserId = userId }).ProxyForContactId);
        }

        [Fact]
        public void UserChangesAreRefused()
        {
            string token = SignIn().Token;
            // Only names are supplied, so the add is refused for a missing argument.
            Assert.Throws<MissingArgumentException>(() => new AddUserImpl().Execute(token, new AddUserImpl.Parameters { AddOptions = new UserAccountData { AccountName = "bdoe", FirstName = "B", LastName = "Doe" } }));
            var unknown = Assert.Throws<SimpleErrorCodeException>(() => new UpdateUserStatusImpl().Execute(token, new UpdateUserStatusImpl.Parameters { UserStatusOptions = new UserAccountStatusData { UserAccountName = "nobody" } }));
            // The exception message is exactly the meaning text of InvalidUserAccountName, so
            // comparing it with GetMeaning checks the code.
            Assert.Equal(ErrorCode.GetMeaning(ErrorCode.InvalidUserAccountName), unknown.Message);
        }

        [Fact]
        public void FolderClassesTypesAndTemplatesAreFoundByTheirCriteria()
        {
            string token = SignIn().Token;
            var classes = new FindFolderClassesImpl().Execute(token, new FindFolderClassesImpl.Parameters { SearchCriteria = new FolderClassSearchCriteriaData() });
            // Empty criteria return both seeded classes; Assert.Equal on sequences also checks
            // their order.
            Assert.Equal(new[] { "Marketing List", "Working List" }, classes.FolderClasses.Select(c => c.Name));
            // The Get variants take the matching Find parameters and return the same result shape,
            // here holding one entry.
            var matterClass = new GetFolderClassImpl().Execute(token, new FindFolderClassesImpl.Parameters { SearchCriteria = new FolderClassSearchCriteriaData { Id = "100" } });
            Assert.True(matterClass.FolderClasses.Single().IsProject);

            var types = new FindFolderTypesImpl().Execute(token, new FindFolderTypesImpl.Parameters { SearchCriteria = new FolderTypeSearchCriteriaData { IncludeInactive = true } });
            // With inactive types included, the seeded ids come back in this order, with no id 4.
            Assert.Equal(new[] { "1", "2", "3", "5" }, types.FolderTypes.Select(t => t.Id));
            var templates = new FindFolderTemplatesImpl().Execute(token, new FindFolderTemplatesImpl.Parameters { SearchCriteria = new FolderTemplateSearchCriteriaData { FolderClassId = "2" } });
            Assert.Equal("Holiday cards", templates.FolderTemplates.Single().Name);
            var template = new GetFolderTemplateImpl().Execute(token, new FindFolderTemplatesImpl.Parameters { SearchCriteria = new FolderTemplateSearchCriteriaData { Id = "1" } });
            Assert.Equal("3", template.FolderTemplates.Single().FolderTypeId);

            // An unknown id passed to a Get is an exception, not an empty result.
            Assert.Throws<InputIdNotFoundInDatabaseException>(() => new GetFolderTypeImpl().Execute(token, new FindFolderTypesImpl.Parameters { SearchCriteria = new FolderTypeSearchCriteriaData { Id = "99" } }));
        }

        [Fact]
        public void LocalesAreNarrowedToThoseAFirmContactUsesOrLacks()
        {
            CoreSession session = SignIn();
            // A company contact whose locale has id 3, which is the third locale listed below.
            string id = new CoreRequest(session).Directors.ContactDirector.AddContact(
                new ContactModel { CompanyName = "Rhein AG", ContactEntityType = ContactEntityTypeIndicator.Company, Locale = new LocaleModel { Id = 3 } }, ContactHookUp.None).FirmContactId.ToString();
            var all = new FindLocalesImpl().Execute(session.Token, new FindLocalesImpl.Parameters { SearchCriteria = new LocaleSearchCriteriaData { SearchOption = "AnyLocales" } });
            // AnyLocales lists every locale, in this order.
            Assert.Equal(new[] { "en-US", "en-GB", "de-DE" }, all.Locales.Select(l => l.Code));
            var used = new FindLocalesImpl().Execute(session.Token, new FindLocalesImpl.Parameters { SearchCriteria = new LocaleSearchCriteriaData { SearchOption = "LocalesInGivenFirm", FirmContactId = id } });
            Assert.Equal("de-DE", used.Locales.Single().Code);
            // Unused active locales are the active ones the contact lacks: the full list minus the
            // contact's own.
            var unused = new FindLocalesImpl().Execute(session.Token, new FindLocalesImpl.Parameters { SearchCriteria = new LocaleSearchCriteriaData { SearchOption = "UnusedActiveLocalesForContact", FirmContactId = id } });
            Assert.Equal(new[] { "en-US", "en-GB" }, unused.Locales.Select(l => l.Code));

            // Firm-scoped options need FirmContactId, and leaving it out is refused.
            Assert.Throws<MissingArgumentException>(() => new FindLocalesImpl().Execute(session.Token, new FindLocalesImpl.Parameters { SearchCriteria = new LocaleSearchCriteriaData { SearchOption = "LocalesInGivenFirm" } }));
        }

        [Fact]
        public void NotificationIsHarvestedOnce()
        {
            string token = SignIn().Token;
            // Notification 1 is seeded, and harvesting it succeeds once with no warnings.
            var harvested = new HarvestNotificationImpl().Execute(token, new HarvestNotificationImpl.Parameters { NotificationId = "1" });
            Assert.Equal(200, harvested.HttpStatusCode);
            Assert.False(harvested.WithWarnings);
            // The first harvest consumes the notification, so a second one finds no such id.
            Assert.Throws<InputIdNotFoundInDatabaseException>(() => new HarvestNotificationImpl().Execute(token, new HarvestNotificationImpl.Parameters { NotificationId = "1" }));
            // A non-numeric id is invalid rather than unknown.
            Assert.Throws<InvalidArgumentException>(() => new HarvestNotificationImpl().Execute(token, new HarvestNotificationImpl.Parameters { NotificationId = "one" }));
        }

        [Fact]
        public void ContactCollectionSettingsAreUpdatedForTheUserTheCriteriaName()
        {
            string token = SignIn().Token;
            // The collection is chosen by another user's account name, and the change succeeds
            // with NoError.
            var availability = new UpdateUCLDefaultContactAvailabilitySettingsImpl().Execute(token, new UpdateUCLDefaultContactAvailabilitySettingsImpl.Parameters
            {
                UserContactCollectionSearchCriteriaData = new UserContactCollectionSearchCriteriaData { UserAccountName = "mjones" },
                DefaultContactAvailSettingsData = new DefaultContactAvailabilitySettingsData { DefaultContactAvailabilityIndicator = "KeepInUCLOnly" }
            });
            Assert.Equal(ErrorCode.NoError, availability.ErrorCode);
            // Here the collection is named by its own id and its owner's user id together.
            var serverGroup = new UpdateUCLServerGroupSettingsImpl().Execute(token, new UpdateUCLServerGroupSettingsImpl.Parameters
            {
                UserContactCollectionSearchCriteriaData = new UserContactCollectionSearchCriteriaData { CollectionId = "1002.1", UserId = "1002" },
                ServerGroupSettingsData = new ServerGroupSettingsData { ServerGroupSetting = "AddToServerGroup", ServerGroupName = "East" }
            });
            Assert.Equal(ErrorCode.NoError, serverGroup.ErrorCode);

            // User 1002 and the account name given do not belong to the same user, so the criteria
            // are refused as a bad account name.
            var mismatch = Assert.Throws<SimpleErrorCodeException>(() => new UpdateUCLSyncSettingsImpl().Execute(token, new UpdateUCLSyncSettingsImpl.Parameters
            {
                UserContactCollectionSearchCriteriaData = new UserContactCollectionSearchCriteriaData { UserId = "1002", UserAccountName = "jsmith" },
                SyncSettingsData = new SynchronizationSettingsData { PIMSynchronizationSetting = "EnableSynchronization" }
            }));
            Assert.Equal(ErrorCode.GetMeaning(ErrorCode.InvalidUserAccountName), mismatch.Message);
            // Criteria that name no user or collection at all are refused as missing.
            Assert.Throws<MissingArgumentException>(() => new UpdateUCLSyncSettingsImpl().Execute(token, new UpdateUCLSyncSettingsImpl.Parameters
            {
                UserContactCollectionSearchCriteriaData = new UserContactCollectionSearchCriteriaData(),
                SyncSettingsData = new SynchronizationSettingsData { PIMSynchronizationSetting = "EnableSynchronization" }
            }));
        }

        [Fact]
        public void AdditionalFieldDefinitionsAreFoundByScopeAndSorted()
        {
            string token = SignIn().Token;
            // Descending by name reverses alphabetical order, which fixes the order of the three
            // names expected below.
            var sortByName = new SortContextData { SortLevels = new List<SortLevelData> { new SortLevelData { SortExpression = "Name", SortDirection = "Descending" } } };
            var global = new FindAdditionalFieldDefinitionsImpl().Execute(token, new FindAdditionalFieldDefinitionsImpl.Parameters
            {
                SearchCriteria = new AdditionalFieldDefinitionSearchCriteriaData(),
                ReturnOptions = new AdditionalFieldDefinitionReturnOptionsData { SortContext = sortByName }
            });
            Assert.Equal(new[] { "Practice Area", "Client Number", "Birthday" }, global.AdditionalFieldDefinitions.Select(d => d.Name));
            Assert.Equal(3, global.TotalCount);
            // IncludeGlobal false limits the result to the given folder's definitions.
            var ofFolder = new FindAdditionalFieldDefinitionsImpl().Execute(token, new FindAdditionalFieldDefinitionsImpl.Parameters { SearchCriteria = new AdditionalFieldDefinitionSearchCriteriaData { FolderId = "1001.1", IncludeGlobal = false } });
            Assert.Equal("1001.1", ofFolder.AdditionalFieldDefinitions.Single().FolderId);
            // A dictionaried field id resolves to its single definition through the Get variant.
            var dictionaried = new GetAdditionalFieldDefinitionImpl().Execute(token, new FindAdditionalFieldDefinitionsImpl.Parameters { SearchCriteria = new AdditionalFieldDefinitionSearchCriteriaData { DictionariedFieldId = "3107" } });
            Assert.Equal("Client Number", dictionaried.AdditionalFieldDefinitions.Single().Name);

            Assert.Throws<InputIdNotFoundInDatabaseException>(() => new GetAdditionalFieldDefinitionImpl().Execute(token, new FindAdditionalFieldDefinitionsImpl.Parameters { SearchCriteria = new AdditionalFieldDefinitionSearchCriteriaData { Id = "99" } }));
        }

        [Fact]
        public void WatchListPreferencesAreUpdatedFoundAndReset()
        {
            string token = SignIn().Token;
            // A folder of type 3 gives the preferences a folder to watch.
            string folderId = new AddFolderImpl().Execute(token, new AddFolderImpl.Parameters { Folder = new FolderData { Name = "Watched clients", FolderTypeId = "3", OwnerId = "1", PersonCompanyAllowed = "Both" } }).FolderId;
            // Each call re-reads the preferences, limited to the new folder, so the result
            // reflects the last update or reset.
            Func<WatchListPreferencesData> find = () => new FindMyWatchListPreferencesImpl().Execute(token, new FindMyWatchListPreferencesImpl.Parameters
            {
                SearchCriteria = new WatchListPreferencesSearchCriteriaData { WatchListIncludeList = "AllContactTypes", IncludedFolderIds = new List<string> { folderId } }
            }).WatchListPreferencesData;
            // Flattens every activity-type group and picks the single type named Meeting.
            Func<WatchListPreferencesData, WatchListActivityTypePreferencesData> meeting = p => p.WatchedActivityTypeGroups.SelectMany(g => g.WatchedActivityTypes).Single(t => t.ActivityType.Name == "Meeting");

            var update = new WatchListPreferencesData { DaysBack = 30 };
            update.WatchListFolderPreferences.Add(new WatchListFolderPreferencesData { IsWatched = true, WatchedFolders = new FolderData { Id = folderId } });
            // Watches activity type 1 in group 1; the Meeting check below shows that type 1 is
            // that type.
            update.WatchedActivityTypeGroups.Add(new WatchListActivityTypeGroupPreferencesData { ActivityTypeGroup = new ActivityTypeGroupData { Id = "1" }, WatchedActivityTypes = new List<WatchListActivityTypePreferencesData> { new WatchListActivityTypePreferencesData { IsWatched = true, ActivityType = new ActivityTypeData { Id = "1" } } } });
            // The update targets user 1001 by id; the parameter property is spelled userId here
            // but UserId on the reset.
            new UpdateWatchListPreferencesImpl().Execute(token, new UpdateWatchListPreferencesImpl.Parameters { userId = "1001", WatchListPreferences = update });
            var updated = find();
            // DaysBack and the folder's watch flag come back as sent.
            Assert.Equal(30, updated.DaysBack);
            Assert.True(updated.IsWatchingMyContacts);
            Assert.True(meeting(updated).IsWatched);
            Assert.True(updated.WatchListFolderPreferences.Single().IsWatched);

            new ResetWatchListPreferencesImpl().Execute(token, new ResetWatchListPreferencesImpl.Parameters { UserId = "1001" });
            var reset = find();
            // The reset restores the default of 7 days back and unwatches Meeting.
            Assert.Equal(7, reset.DaysBack);
            Assert.False(meeting(reset).IsWatched);

            // The same update object is sent again with activity type 99, which does not exist, so
            // the update is refused.
            update.WatchedActivityTypeGroups[0].WatchedActivityTypes[0].ActivityType.Id = "99";
            Assert.Throws<InputIdNotFoundInDatabaseException>(() => new UpdateWatchListPreferencesImpl().Execute(token, new UpdateWatchListPreferencesImpl.Parameters { userId = "1001", WatchListPreferences = update }));
        }
    }
}
