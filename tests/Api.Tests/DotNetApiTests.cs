/*
 * Runs the .NET API as a client program would, against the fixture's in-process server at
 * ServerUrl. Most tests sign in as jsmith through SignIn, add objects through a connection's
 * managers and find them again with search criteria and a PageContext. Many names carry a GUID or
 * a random suffix, so lookups ending in Single find only the test's own object on a server other
 * tests also write to. The connection class allows one REST URL per process, so every connection
 * is built with the fixture's address. The application-defaults and startup-operation tests undo
 * their changes to the server's CoreDataStore in finally blocks.
 */
using System;
using System.Linq;
using Interface.Foundation.Common;
using Xunit;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Data;
using ZalsaRen.InterAction.API.DotNet;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.DotNet.Domain.Activities;
using ZalsaRen.InterAction.API.DotNet.Domain.Relationships;
using ZalsaRen.InterAction.API.DotNet.Domain.Tasks;
using ZalsaRen.InterAction.API.DotNet.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;

namespace Api.Tests
{
    /// <summary>
    /// The .NET API (005) as a program uses it, against 009's services in-process. One server URL per
    /// process, so every test names the fixture's.
    /// </summary>
    public partial class DotNetApiTests : IClassFixture<ApiServerFixture>
    {
        /// <summary>
        /// Set once from the fixture; every connection here uses it, since a second server address
        /// would be refused.
        /// </summary>
        private readonly string ServerUrl;

        public DotNetApiTests(ApiServerFixture server)
        {
            ServerUrl = server.BaseAddress;
        }

        /// <summary>
        /// Returns a connection signed in as jsmith, whose user id the tests expect to be 1001.
        /// </summary>
        private Connection SignIn()
        {
            Connection connection = new Connection("DotNetApiTests", ServerUrl);
            connection.Authenticate("jsmith", "Welcome1");
            return connection;
        }

        [Fact]
        public void SignInWithNameAndPassword()
        {
            Connection refused = new Connection("DotNetApiTests", ServerUrl);
            // A wrong password throws with the invalid-login code and leaves the connection
            // unauthenticated.
            DotNetAPIException e = Assert.ThrowsAny<DotNetAPIException>(() => refused.Authenticate("jsmith", "wrong"));
            Assert.Equal(ErrorCode.AuthenticateInvalidLogin, e.ErrorCode);
            Assert.False(refused.HasAuthenticated);

            Connection connection = SignIn();
            Assert.True(connection.HasAuthenticated);
            Assert.Equal(new DomainId(1001), connection.UserId);
            Assert.Equal("jsmith", connection.CurrentUser.AccountName);
        }

        [Fact]
        public void GroupsOfTheSignedInUser()
        {
            Connection connection = SignIn();

            // Group names are sorted before comparing, so the order in which the server returns
            // them does not matter.
            Assert.Equal(new[] { "Administrators", "Marketing" }, connection.Groups.FindMyGroups().Select(g => g.Name).OrderBy(n => n));
        }

        [Fact]
        public void ApplicationDefaultsComeFromTheCacheUntilRefreshed()
        {
            Connection connection = SignIn();
            // DefaultPageSize serves as a sample application default; its current value is kept so
            // it can be restored.
            DomainId id = InterActionConstants.ApplicationDefaultId.DefaultPageSize;
            string before = connection.ApplicationDefaults.GetApplicationDefault(id).Value;
            try
            {
                // The server-side store changes, but the connection answers from its cache, so it
                // still returns the old value until RefreshCache.
                CoreDataStore.AppDefaults[id] = "31";
                Assert.Equal(before, connection.ApplicationDefaults.GetApplicationDefault(id).Value);

                connection.RefreshCache();
                Assert.Equal("31", connection.ApplicationDefaults.GetApplicationDefault(id).Value);
            }
            finally
            {
                // Restores the store and refreshes the cache, so later tests see the original
                // default.
                CoreDataStore.AppDefaults[id] = before;
                connection.RefreshCache();
            }
        }

        [Fact]
        public void OneServerPerProcess()
        {
            new Connection("DotNetApiTests", ServerUrl);
            // The same server under localhost and without the trailing slash counts as the same
            // address and is accepted.
            new Connection("DotNetApiTests", ServerUrl.Replace("127.0.0.1", "localhost").TrimEnd('/'));

            // A different path counts as a different server, so the constructor throws and
            // RESTAPIUrl keeps the first address.
            DotNetAPIException e = Assert.Throws<DotNetAPIException>(() => new Connection("DotNetApiTests", ServerUrl.Replace("/api/", "/other/")));
            Assert.Equal(ErrorCode.DotNetMultipleUriNotAllowed, e.ErrorCode);
            Assert.Equal(ServerUrl, Connection.RESTAPIUrl);
        }

        [Fact]
        public void SearchCriteriaBecomeRequestFields()
        {
            // ToString lists the criteria's fields; ProjectId and its value appear, but
            // FromProjectMilestones does not, although it is set to true.
            string request = new TaskSearchCriteria { ProjectId = new DomainId(42), FromProjectMilestones = true }.ToString();

            Assert.Contains("ProjectId", request);
            Assert.Contains("42", request);
            Assert.DoesNotContain("FromProjectMilestones", request);
        }

        [Fact]
        public void FindContactsChecksArgumentsAndCriteriaBeforeSending()
        {
            // This connection is not signed in, so both failures below come from checks made
            // before any request is sent.
            Connection connection = new Connection("DotNetApiTests", ServerUrl);
            PageContext page = new PageContext(PagingMode.StandardPaging);

            // Null criteria fail with the null-parameter code.
            DotNetAPIException e = Assert.Throws<DotNetAPIException>(() => connection.Contacts.FindContacts(null, ContactReturnOptions.EasyOptions.NoPhonesAndAddresses, page));
            Assert.Equal(ErrorCode.DotNetNullManagerMethodParameter, e.ErrorCode);

            // Contact type 7 on the criteria and type 8 on the folder's type information count as
            // two folders, which FindContacts refuses.
            ContactSearchCriteria criteria = new ContactSearchCriteria { ContactTypeId = new DomainId(7), Folder = new Folder { ContactTypeInformation = new ContactTypeInformation { ContactTypeId = new DomainId(8) } } };
            e = Assert.Throws<DotNetAPIException>(() => connection.Contacts.FindContacts(criteria, ContactReturnOptions.EasyOptions.NoPhonesAndAddresses, page));
            Assert.Equal(ErrorCode.DotNetCannotSpecifyMultipleFoldersOnFindContacts, e.ErrorCode);

            // a general core contact folder narrowed to one contact type
            connection = SignIn();
            // With the public people folder instead, the same contact type is accepted and the
            // search returns a result.
            criteria = new ContactSearchCriteria { ContactTypeId = new DomainId(7), Folder = connection.Folders.GetPublicPeopleFolder() };
            Assert.NotNull(connection.Contacts.FindContacts(criteria, ContactReturnOptions.EasyOptions.NoPhonesAndAddresses, page));
        }

        [Fact]
        public void PagingRules()
        {
            PageContext page = new PageContext(PagingMode.NoPaging);
            // Without paging, the page size is the maximum and the current page is 1; pages count
            // from 1, so 0 is refused.
            Assert.Equal(PageContext.MaximumPageSize, page.PageSize);
            Assert.Equal(1, page.CurrentPage);
            Assert.Throws<ArgumentException>(() => page.CurrentPage = 0);

            // A page size cannot be given with NoPaging, but with standard paging a size of 10 is
            // kept.
            DotNetAPIException e = Assert.Throws<DotNetAPIException>(() => new PageContext(PagingMode.NoPaging, 10));
            Assert.Equal(ErrorCode.DotNetPagingModeSetToNoPagingAndPageSizeSpecified, e.ErrorCode);
            Assert.Equal(10, new PageContext(PagingMode.StandardPaging, 10).PageSize);
        }

        [Fact]
        public void MatterIsAddedRenamedAndFoundWithItsMembersRoles()
        {
            Connection connection = SignIn();
            var page = new PageContext(PagingMode.StandardPaging);
            // The matter type is found by name, and the GUID in the matter's name lets the Single
            // lookup below find only this matter.
            var type = connection.Matters.FindMatterTypes(new ProjectTypeSearchCriteria(), new ProjectTypeReturnOptions()).First(t => t.Name == "Litigation");
            var matter = new Matter { Name = "Quarry Lease " + Guid.NewGuid(), PrimaryProjectType = type, Description = "North quarry" };
            DomainId id = connection.Matters.AddMatter(matter);
            Matter found = connection.Matters.FindMatters(new MatterSearchCriteria { Name = matter.Name }, page).Single();
            Assert.Equal(id, found.Id);
            Assert.Equal(matter.Name, found.Name);
            Assert.Equal("North quarry", found.Description);

            found.Name = "Quarry Sale " + Guid.NewGuid();
            found.Description = "South quarry";
            // After the update, a search by the new name returns the new description.
            connection.Matters.UpdateMatter(found);
            Assert.Equal("South quarry", connection.Matters.FindMatters(new MatterSearchCriteria { Name = found.Name }, page).Single().Description);

            ProjectRole partner = connection.Matters.FindMatterRoles(new ProjectRoleSearchCriteria()).Single(r => r.Name == "Partner");
            Contact lead = connection.Contacts.GetContact(connection.Contacts.AddContact(new Person { FirstName = "Lena", LastName = "Ortiz" }, UserFirmScopeIndicator.Firm));
            // Adds the contact with the responsibility "Lead" and the Partner role, which is the
            // member's only role at this point.
            connection.Matters.AddContactToMatter(found, lead, "Lead", partner);
            ProjectMember member = connection.Matters.FindMatterMembers(new ProjectMemberSearchCriteria { ProjectId = id }, null, page).Single();
            Assert.Equal("Lead", member.Responsibility);
            Assert.Equal(partner.Id, member.Roles.Single().Id);
            // The member is read again with its contact included before its roles are changed.
            member = connection.Matters.FindMatterMembers(new ProjectMemberSearchCriteria { ProjectId = id }, ProjectMemberReturnOptions.EasyOptions.IncludeContact, page).Single();
            connection.Matters.AddRoleToProjectMember(member, connection.Matters.FindMatterRoles(new ProjectRoleSearchCriteria()).Single(r => r.Name == "Associate"));
            // Associate is added and Partner removed, the removal going through the Engagements
            // manager, which leaves Associate as the one role.
            connection.Engagements.RemoveRoleFromProjectMember(member, member.Roles.First(r => r.Id.Equals(partner.Id)));
            Assert.Equal("Associate", connection.Matters.FindMatterMembers(new ProjectMemberSearchCriteria { ProjectId = id }, null, page).Single().Roles.Single().Name);
        }
    
        [Fact]
        public void ProjectTypeGhostLoadsInsideItsModule()
        {
            // Instance returns an object known only by its id; Name is loaded when it is first
            // read, and the ModuleId set before that read is still in place afterward.
            var type = DomainObject.Instance<ProjectType>(new DomainId(5101), SignIn());
            type.ModuleId = InterActionConstants.ProjectModuleId.Matters;

            Assert.Equal("Litigation", type.Name);
            Assert.Equal(InterActionConstants.ProjectModuleId.Matters, type.ModuleId);
        }

        [Fact]
        public void UsersAndTheUsersWhoMayActForMe()
        {
            Connection connection = new Connection("DotNetApiTests", ServerUrl);
            // Signed in as mjones here rather than through SignIn.
            connection.Authenticate("mjones", "Spring2024");

            Assert.Equal(new DomainId(1001), connection.Users.FindUsers(new UserSearchCriteria { AccountName = "jsmith" }, new PageContext(PagingMode.StandardPaging)).Single().Id);
            // jsmith is the one user who may act for mjones.
            Assert.Equal("jsmith", connection.Users.GetUsersWhoCanProxyForMe().Single().AccountName);
            Assert.Equal("Mary Jones", connection.Users.GetLocaleSpecificUserDisplayName(connection.UserId));
        }

        [Fact]
        public void ConnectionActsForAnotherUserAndBackForSelf()
        {
            Connection connection = SignIn();

            // ProxyFor takes the user id as a string; the active user becomes 1002, whose contact
            // collection id pairs 1002 with 1.
            connection.ProxyFor("1002");
            Assert.Equal("Mary Jones", connection.CurrentActiveUser.Contact.DisplayName);
            Assert.Equal(new DomainId(1002, 1), connection.CurrentActiveUser.ContactCollectionId);

            // Proxying for the signed-in user's own id, 1001, makes them the active user again.
            connection.ProxyFor("1001");
            Assert.Equal(new DomainId(1001), connection.CurrentActiveUser.Id);
        }

        [Fact]
        public void LogEntryReachesTheServerLog()
        {
            Connection connection = SignIn();
            string message = "Quarterly export " + Guid.NewGuid();

            // Log returns 1 for the single entry written.
            Assert.Equal(1, connection.Logger.Log(LogLevel.Information, "Export", LogAction.Information, InterActionConstants.ApplicationId.RESTAPI, "Exporter", "Run", message, null));
            // the server's database log, archived to a folder of the test's own (the trace file's folder is whichever
            // TextFileTraceLogWriter of the process was made last)
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
            System.IO.Directory.CreateDirectory(folder);
            // Archives the entries logged between an hour before and an hour after now, given in
            // sortable date format, into the new folder; the one file written there must contain
            // the message.
            new ZalsaRen.InterAction.API.REST.Proxy.SystemProxy(ServerUrl).ArchiveDatabaseLog(connection, DateTime.Now.AddHours(-1).ToString("s"), DateTime.Now.AddHours(1).ToString("s"), folder, null);
            Assert.Contains(message, System.IO.File.ReadAllText(System.IO.Directory.GetFiles(folder).Single()));
        }

        [Fact]
        public void StartupOperationBelowTheMinimumVersionRefusesSignIn()
        {
            var operations = CoreDataStore.GetSection("StartupOperations");
            // Adds startup operation "9" to the server's StartupOperations section; finally
            // removes it whatever the outcome, since this section is server data that other tests
            // read too.
            operations["9"] = "42, 0.0, 4, Please upgrade, , ,";
            try
            {
                Connection connection = new Connection("DotNetApiTests", ServerUrl);
                connection.CloseSession();
                // With that operation present, signing in is refused with the
                // not-appropriate-version code.
                Assert.Equal(ErrorCode.DotNetAPINotAppropriateVersion, Assert.ThrowsAny<DotNetAPIException>(() => connection.Authenticate("jsmith", "Welcome1")).ErrorCode);
            }
            finally
            {
                operations.Remove("9");
                new Connection("DotNetApiTests", ServerUrl).CloseSession();
            }
        }

        [Fact]
        public void AppServerMethodAnswersItsResults()
        {
            // Binding to port 0 lets the system pick a free port, which is read and released so
            // the HTTP listener can take it.
            var port = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            port.Start();
            string url = "http://127.0.0.1:" + ((System.Net.IPEndPoint)port.LocalEndpoint).Port + "/IAAppServer";
            port.Stop();
            // Points the server's AppServer setting at that URL and marks the application server
            // as running before the request is made.
            CoreDataStore.GetSection("AppServer")["Url"] = url;
            System.Net.HttpListener server = AppServer.AppServerStandIn.Start(url + "/");
            ZalsaRen.InterAction.API.WebServer.AppServerStatus.IsApplicationServerRunning = true;
            try
            {
                var request = new IAAppServerRequest("getMatterList");
                // The value of the "client" parameter comes back inside the response XML.
                request.SetParameter("client", "4711");
                IAAppServerResponse response = SignIn().IAAppServer.Execute(request);

                Assert.Equal(0, response.ErrorCode);
                Assert.Equal("getMatterList", response.AppServerMethodName);
                Assert.Contains("4711", response.XMLString);
            }
            finally
            {
                // Stops the listener even when an assertion fails.
                server.Stop();
            }
        }
    
        [Fact]
        public void ContactIsAddedFoundPageByPageUpdatedAndDeleted()
        {
            Connection connection = SignIn();
            // Eight characters of a GUID make the last name unique, so the search finds only these
            // three contacts.
            string lastName = "Quill" + Guid.NewGuid().ToString("N").Substring(0, 8);
            foreach (string firstName in new[] { "Nora", "Otto", "Pia" })
            {
                connection.Contacts.AddContact(new Person { FirstName = firstName, LastName = lastName }, UserFirmScopeIndicator.Firm);
            }
            var criteria = new ContactSearchCriteria { LastName = lastName, UserFirmScope = UserFirmScopeIndicator.Firm };
            // A page size of 2 over three matches gives two pages.
            var page = new PageContext(PagingMode.StandardPaging, 2);

            Assert.Equal(2, connection.Contacts.FindContacts(criteria, page).Count);
            Assert.True(page.HasNextPage);
            // Moving to page 2 leaves a single contact and no next page.
            page.CurrentPage = 2;
            Person pia = (Person)connection.Contacts.FindContacts(criteria, page).Single();
            Assert.False(page.HasNextPage);

            pia.JobTitle = "Counsel";
            connection.Contacts.UpdateContact(pia);
            Assert.Equal("Counsel", ((Person)connection.Contacts.GetContact(pia.Id)).JobTitle);

            // Deleting one of the three leaves a count of 2.
            connection.Contacts.DeleteFirmContact(pia.Id);
            Assert.Equal(2, connection.Contacts.FindContactsCount(criteria));
        }

        [Fact]
        public void PhonesAddressesAndEmailOfAContact()
        {
            Connection connection = SignIn();
            var person = new Person { FirstName = "Ada", LastName = "Brook" + Guid.NewGuid().ToString("N").Substring(0, 8) };
            person.Phones.Add(new Phone(new DomainId(1), new DomainId(1)) { PhoneNumber = "555-0100" });
            person.Addresses.Add(new Address(new DomainId(1)) { Street = "1 Mill Lane", City = "Leeds" });
            person.ElectronicAddresses.Add(new ElectronicAddress(new DomainId(1), new DomainId(1)) { AddressText = "ada@example.com" });
            DomainId id = connection.Contacts.AddContact(person, UserFirmScopeIndicator.Firm);

            Contact found = connection.Contacts.GetContact(id);
            Assert.Equal("555-0100", found.Phones.Single().PhoneNumber);
            Assert.Equal("Leeds", found.Addresses.Single().City);
            Assert.Equal("ada@example.com", found.ElectronicAddresses.Single().AddressText);
            // a new copy of a saved one is equal to it, and so found by its hash too
            var email = new ElectronicAddress(new DomainId(1), new DomainId(1)) { AddressText = "ada@example.com" };
            // A new email built with the same ids and text equals the stored one, and the HashSet
            // finds it, which also needs their hash codes to match.
            Assert.True(email.Equals(found.ElectronicAddresses.Single()));
            Assert.True(new System.Collections.Generic.HashSet<ElectronicAddress>(found.ElectronicAddresses).Contains(email));
            var phone = new Phone(new DomainId(1), new DomainId(1)) { PhoneNumber = "555-0100" };
            Assert.True(new System.Collections.Generic.HashSet<Phone>(found.Phones).Contains(phone));
        }

        [Fact]
        public void UnknownContactIsFoundUnchanged()
        {
            Connection connection = SignIn();
            foreach (UserFirmScopeIndicator scope in new[] { UserFirmScopeIndicator.Firm, UserFirmScopeIndicator.User })
            {
                // Added once at firm scope and once at user scope.
                DomainId id = connection.Contacts.AddContact(new UnknownContact { FirstName = "Wren", JobTitle = "Clerk", CompanyName = "Hale & Co" }, scope);

                UnknownContact found = (UnknownContact)connection.Contacts.GetContact(id);
                Assert.Equal("Wren", found.FirstName);
                Assert.Equal("Clerk", found.JobTitle);
                // A contact that has just been read back reports no update needed.
                Assert.False(found.IsUpdateNeeded());
            }

            // a firm unknown contact is sent with its source folder
            Folder folder = connection.Folders.GetPublicPeopleFolder();
            var filed = new UnknownContact { FirstName = "Ivo", CompanyName = "Hale & Co" };
            // The contact's firm information names the public people folder as its source, and
            // reading the contact back returns that folder's id.
            filed.FirmContactInformation.SourceFolder = folder;
            Contact got = connection.Contacts.GetContact(connection.Contacts.AddContact(filed, UserFirmScopeIndicator.Firm));
            Assert.Equal(folder.Id, got.FirmContactInformation.SourceFolder.Id);
        }

        [Fact]
        public void PhonesOfAContactAfterOneIsRemoved()
        {
            Connection connection = SignIn();
            var person = new Person { FirstName = "Noor", LastName = "Vale" };
            person.Phones.Add(new Phone(new DomainId(1), new DomainId(1)) { PhoneNumber = "555-0101" });
            person.Phones.Add(new Phone(new DomainId(2), new DomainId(1)) { PhoneNumber = "555-0102" });
            Contact found = connection.Contacts.GetContact(connection.Contacts.AddContact(person, UserFirmScopeIndicator.Firm));

            // Removing by reference from the phones read back leaves only 555-0102.
            found.Phones.Remove(found.Phones.First(p => p.PhoneNumber == "555-0101"));
            Assert.Equal(new[] { "555-0102" }, found.Phones.ToList().Select(p => p.PhoneNumber));
            // Each pass of this loop enumerates the collection again inside the open enumeration,
            // and must also see a single phone.
            foreach (Phone phone in found.Phones)
            {
                Assert.Single(found.Phones);
            }
        }

        [Fact]
        public void AddressIsNamedByItsCountry()
        {
            Connection connection = SignIn();
            var person = new Person { FirstName = "Ewan", LastName = "Hale" };
            person.Addresses.Add(new Address(new DomainId(1)) { City = "York", CountryId = new DomainId(2) });

            // Only the country id is sent, and the country name comes back filled in for it.
            Address found = connection.Contacts.GetContact(connection.Contacts.AddContact(person, UserFirmScopeIndicator.Firm)).Addresses.Single();
            Assert.Equal(new DomainId(2), found.CountryId);
            Assert.Equal("United Kingdom", found.CountryName);
        }
    
        [Fact]
        public void FolderIsAddedFilledAndFound()
        {
            Connection connection = SignIn();
            var page = new PageContext(PagingMode.StandardPaging);
            // The folder type is found by name, and AddFolder is given null as its second
            // argument.
            var folder = new Folder { Name = "Golf day " + Guid.NewGuid(), FolderType = connection.Folders.FindFolderTypes(new FolderTypeSearchCriteria()).First(t => t.Name == "Personal List") };
            DomainId folderId = connection.Folders.AddFolder(folder, null);
            DomainId contactId = connection.Contacts.AddContact(new Person { FirstName = "Ivo", LastName = "Marsh" }, UserFirmScopeIndicator.Firm);

            Folder found = connection.Folders.FindFolders(new FolderSearchCriteria { Name = folder.Name }, page).Single();
            Assert.Equal(folderId, found.Id);
            // The contact is added to the folder, then found by a search on that folder.
            connection.Folders.AddContactToFolder(found, connection.Contacts.GetContact(contactId));
            Assert.Equal(contactId, connection.Contacts.FindContacts(new ContactSearchCriteria { Folder = found }, page).Single().Id);
            // a folder that has an id is not added again
            var again = Assert.Throws<InvalidOperationException>(() => connection.Folders.AddFolder(DomainObject.Instance<Folder>(folderId, connection), null));
            // The message is checked word for word.
            Assert.Equal("This type of object cannot have Id values added.", again.Message);
        }

        [Fact]
        public void PublicFoldersNameTheirOwner()
        {
            Connection connection = SignIn();

            // Both public folders belong to the signed-in user, 1001.
            Assert.Equal(new DomainId(1001), connection.Folders.GetPublicPeopleFolder().Owner.Id);
            Assert.Equal(new DomainId(1001), connection.Folders.GetPublicCompaniesFolder().Owner.Id);
        }
    
        private static Contact AddPerson(Connection connection, string firstName, string lastName)
        {
            // Reads the contact back after adding it, so callers get the stored contact with its
            // id.
            return connection.Contacts.GetContact(connection.Contacts.AddContact(new Person { FirstName = firstName, LastName = lastName }, UserFirmScopeIndicator.Firm));
        }

        [Fact]
        public void ActivityIsAddedAndFoundByItsContact()
        {
            Connection connection = SignIn();
            var page = new PageContext(PagingMode.StandardPaging);
            Contact contact = AddPerson(connection, "Rhea", "Salt");
            ActivityType meeting = connection.Activities.FindActivityTypes(new ActivityTypeSearchCriteria()).First(t => t.Name == "Meeting");

            // The activity is private, is linked to the contact when it is added, and is then
            // found through that contact.
            DomainId activityId = connection.Activities.AddActivity(new Activity { Summary = "Lunch", ActivityType = meeting, ActivityDateTime = DateTime.Now, AccessRights = new ActivityAccessRights { Visibility = ActivityVisibilityIndicator.Private } }, new[] { contact });
            Assert.Equal(activityId, connection.Activities.FindActivities(new ActivitySearchCriteria { Contact = contact }, new ActivityReturnOptions(), page).Single().Id);

        }

        [Fact]
        public void AppointmentIsBookedAndFoundByItsContact()
        {
            Connection connection = SignIn();
            Contact contact = AddPerson(connection, "Ivo", "Brandt");
            ActivityType meeting = connection.Activities.FindActivityTypes(new ActivityTypeSearchCriteria()).First(t => t.Name == "Meeting");
            var appointment = new ZalsaRen.InterAction.API.DotNet.Domain.Appointments.Appointment { Summary = "Site visit", ActivityType = meeting,
                AppointmentStartDateTime = DateTime.Now, AppointmentEndDateTime = DateTime.Now.AddHours(1), AccessRightsExtendedData = new ActivityAccessRights { Visibility = ActivityVisibilityIndicator.Private } };

            // Added through the Reserved managers but found through Appointments.
            DomainId id = connection.Reserved.Appointments.AddAppointment(appointment, new[] { contact });
            var found = connection.Appointments.FindAppointments(new AppointmentSearchCriteria { Contact = contact }, new AppointmentReturnOptions(), new PageContext(PagingMode.StandardPaging)).Single();
            Assert.Equal(id, found.Id);
            // The found item is classed as an appointment, and a pending-change search on the same
            // contact returns nothing.
            Assert.Equal(ZalsaRen.InterAction.API.Common.Enumeration.Data.ActivityClassType.Appointment, found.ActivityClassIndicator);
            Assert.Empty(connection.Appointments.FindAppointments(new AppointmentSearchCriteria { Contact = contact, ActivityClassIndicator = ZalsaRen.InterAction.API.Common.Enumeration.Data.ActivityClassType.PendingChange }, new AppointmentReturnOptions(), new PageContext(PagingMode.StandardPaging)));
        }

        [Fact]
        public void MilestoneIsAddedAndFoundByItsSubType()
        {
            var milestones = SignIn().Milestones;
            // Type, subtype and status are found by name, and the priority is the first one
            // listed.
            var subType = milestones.FindMilestoneSubTypes(new MilestoneSubTypeSearchCriteria()).First(t => t.Name == "Relationship Goal");
            var milestone = new ZalsaRen.InterAction.API.DotNet.Domain.Milestones.Milestone
            {
                Name = "Grow revenue", Type = milestones.FindMilestoneTypes(new MilestoneTypeSearchCriteria()).First(t => t.Name == "Goal"), SubType = subType,
                Status = milestones.FindMilestoneStatuses(new MilestoneStatusSearchCriteria()).First(s => s.Name == "Not Complete"),
                Priority = milestones.FindMilestonePriorities(new MilestonePrioritySearchCriteria()).First()
            };

            DomainId id = milestones.AddMilestone(milestone);
            // Matched on id and name with Contains, since other milestones of this subtype may
            // exist.
            Assert.Contains(milestones.FindMilestones(new MilestoneSearchCriteria { SubTypeId = subType.Id }, null, new PageContext(PagingMode.StandardPaging)), m => m.Id.Equals(id) && m.Name == "Grow revenue");
        }

        [Fact]
        public void TaskIsAddedAndFoundByItsMatter()
        {
            Connection connection = SignIn();
            var page = new PageContext(PagingMode.StandardPaging);
            var matter = new Matter { Name = "Dock Repair " + Guid.NewGuid(), PrimaryProjectType = connection.Matters.FindMatterTypes(new ProjectTypeSearchCriteria(), new ProjectTypeReturnOptions()).First() };
            // The matter is read back so that the task refers to the stored matter and its id.
            matter = connection.Matters.GetMatter(connection.Matters.AddMatter(matter));

            var task = new Task
            {
                Name = "File brief", Type = connection.Tasks.FindTaskTypes(new TaskTypeSearchCriteria()).First(), DueDate = DateTime.Today.AddDays(3),
                Status = connection.Tasks.FindTaskStatuses(new TaskStatusSearchCriteria()).First(), Priority = connection.Tasks.FindTaskPriorities(new TaskPrioritySearchCriteria()).First()
            };
            task.RegardedProjects.Add(matter);
            DomainId taskId = connection.Tasks.AddTask(task);
            // The task regards the matter, so a search on the matter's id finds it.
            Assert.Equal(taskId, connection.Tasks.FindTasks(new TaskSearchCriteria { ProjectId = matter.Id }, new TaskReturnOptions(), page).Single().Id);

        }

        [Fact]
        public void RelationshipIsAddedAndFound()
        {
            Connection connection = SignIn();
            Contact contact = AddPerson(connection, "Tom", "Vale"), related = AddPerson(connection, "Uma", "Wren");
            RelationshipType knows = connection.Relationships.FindRelationshipTypes(new RelationshipTypeSearchCriteria()).First(t => t.Name == "Knows");

            DomainId id = connection.Relationships.AddRelationship(new Relationship { Contact = contact, RelatedContact = related, RelationshipType = knows });
            Relationship found = connection.Relationships.FindRelationships(new RelationshipSearchCriteria { Contact = contact }, new RelationshipReturnOptions(), new PageContext(PagingMode.StandardPaging)).Single();
            Assert.Equal(id, found.Id);
            Assert.Equal(related.Id, found.RelatedContact.Id);

            // The signed-in user's own contact also gets a Knows relationship to the same person.
            connection.Relationships.AddRelationship(new Relationship { Contact = connection.CurrentUser.Contact, RelatedContact = related, RelationshipType = knows });
            // The mutual lookup for the first contact then lists that person twice.
            Assert.Equal(new[] { related.Id, related.Id }, connection.Reserved.Relationships.FindMutualRelationships(contact.Id).Select(r => r.RelatedContact.Id));
        }
    }
}
