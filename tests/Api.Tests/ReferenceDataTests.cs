/*
 * Checks reference data, wording and access rules through the managers of a signed-in connection.
 * Countries, states, phone types, units of measure and additional field definitions are read and
 * matched against the test data. The country cache is checked by changing the backing store and
 * watching when the changes show through. Nomenclature terms and token replacement are read, and a
 * second user's rights are compared with the owner's on a folder, contact, activity and matter.
 * Client statistics are built, searched by month and purged.
 */
using System;
using System.Linq;
using Interface.Foundation.Common;
using Xunit;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Data;
using ZalsaRen.InterAction.API.DotNet;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Activities;
using ZalsaRen.InterAction.API.DotNet.Domain.AdditionalFields;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.DotNet.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;

namespace Api.Tests
{
    /// <summary>Reference data, nomenclature, security checks and analysis statistics through the managers.</summary>
    public partial class DotNetApiTests
    {
        [Fact]
        public void ReferenceDataThroughTheManagers()
        {
            Connection connection = SignIn();

            Assert.Equal("United Kingdom", connection.Countries.FindCountries(new CountrySearchCriteria { ISOCode = "GB" }).Single().Name);
            // Empty criteria return every country, so the US entry is picked from the full list
            // and its states read from it.
            Country us = connection.Countries.FindCountries(new CountrySearchCriteria()).Single(c => c.ISOCode == "US");
            Assert.Equal(new[] { "California", "New York" }, us.States.Select(s => s.Name).OrderBy(n => n));
            Assert.Equal("NY", connection.States.FindStates(new StateSearchCriteria()).Single(s => s.Name == "New York").Abbreviation);
            // The phone types are compared in the order they come back, so that order matters.
            Assert.Equal(new[] { "Business", "Mobile" }, connection.Phones.FindPhoneTypes(new PhoneTypeSearchCriteria()).Select(t => t.Name));
            Assert.Equal("EUR", connection.UnitsOfMeasure.FindUnitsOfMeasure(new UnitOfMeasureSearchCriteria()).Single(u => u.Name == "Euro").ISOCode);
            // Picks the definition by name and casts it, since PersonCompanyAllowed is read from
            // the contact kind of definition.
            var birthday = (ContactAdditionalFieldDefinition)connection.AdditionalFields.FindAdditionalFieldDefinitions(new AdditionalFieldDefinitionSearchCriteria()).Single(d => d.Name == "Birthday");
            Assert.Equal(PersonCompanyAllowedIndicator.PersonOnly, birthday.PersonCompanyAllowed);
        }

        [Fact]
        public void CountriesComeFromTheCacheUntilRefreshedOrMissed()
        {
            Connection connection = SignIn();
            // Each entry of this store section is keyed by id and holds a comma-separated record
            // whose first two parts are the name and ISO code.
            var countries = CoreDataStore.GetSection("Countries");
            var byId = new CountrySearchCriteria { Id = new DomainId(2) };
            // The first search loads the cache before the store is changed.
            connection.Countries.FindCountries(byId);
            try
            {
                countries["2"] = "Great Britain, GB, County, Postcode";
                countries["3"] = "France, FR, Region, Code postal";
                // Id 2 is already cached, so the changed store is not read and the old name comes
                // back.
                Assert.Equal("United Kingdom", connection.Countries.FindCountries(byId).Single().Name);
                // an id the cache lacks refreshes it once
                Assert.Equal("France", connection.Countries.FindCountries(new CountrySearchCriteria { Id = new DomainId(3) }).Single().Name);
                // The refresh triggered by the missing id 3 reread the section, so id 2 now shows
                // its changed name too.
                Assert.Equal("Great Britain", connection.Countries.FindCountries(byId).Single().Name);

                countries["2"] = "United Kingdom, GB, County, Postcode";
                // An explicit RefreshCache rereads the store after id 2 is put back.
                connection.RefreshCache();
                Assert.Equal("United Kingdom", connection.Countries.FindCountries(byId).Single().Name);
            }
            finally
            {
                // Restores the store and cache even when an assertion fails, so other tests see
                // the original countries.
                countries["2"] = "United Kingdom, GB, County, Postcode";
                countries.Remove("3");
                connection.RefreshCache();
            }
        }

        [Fact]
        public void NomenclatureOfTheProjectModulesAndRoles()
        {
            var nomenclature = SignIn().Nomenclature;

            Assert.Equal("Matter", nomenclature.Matter);
            Assert.Equal("Opportunities", nomenclature.Opportunities);
            Assert.Equal("Clients", nomenclature.MatterClients);
            Assert.Equal("Working Lists", nomenclature.WorkingLists);
            // Each $(Name) token is replaced with its term; a token with no term, like $(Unknown),
            // is left as written.
            Assert.Equal("Open Matters for Clients, Tasks of the Firm, $(Unknown)", nomenclature.ReplaceTokens("Open $(Matters) for $(MatterClients), $(Tasks) of the $(Firm), $(Unknown)"));
        }

        [Fact]
        public void SecurityChecksForTheOwnerAndAnotherUser()
        {
            // A second connection signs in as another user, whose rights are compared with the
            // owner's.
            Connection owner = SignIn(), other = new Connection("DotNetApiTests", ServerUrl);
            other.Authenticate("mjones", "Spring2024");
            var types = owner.Folders.FindFolderTypes(new FolderTypeSearchCriteria());
            // Adds a personal list folder, then reloads it by the id AddFolder returns.
            Folder folder = owner.Folders.GetFolder(owner.Folders.AddFolder(new Folder { Name = "Board " + Guid.NewGuid(), FolderType = types.First(t => t.Name == "Personal List") }, null));
            var person = new Person { FirstName = "Ines", LastName = "Roth" };
            // The contact is added with this folder as its source.
            person.FirmContactInformation.SourceFolder = folder;
            Contact contact = owner.Contacts.GetContact(owner.Contacts.AddContact(person, UserFirmScopeIndicator.Firm));
            ActivityType meeting = owner.Activities.FindActivityTypes(new ActivityTypeSearchCriteria()).First(t => t.Name == "Meeting");
            // The activity is visible through a visibility group and editable by its originator
            // only.
            owner.Activities.AddActivity(new Activity { Summary = "Board call", ActivityType = meeting, ActivityDateTime = DateTime.Now,
                AccessRights = new ActivityAccessRights { Visibility = ActivityVisibilityIndicator.UseVisibilityGroup, RestrictEditIndicator = ActivityRestrictEditIndicator.Originator } }, new[] { contact });
            // Loads the one activity on the contact through the given connection, so each user's
            // check sees that user's copy.
            Func<Connection, Activity> call = c => c.Activities.FindActivities(new ActivitySearchCriteria { Contact = contact }, new ActivityReturnOptions(), new PageContext(PagingMode.StandardPaging)).Single();

            Assert.True(owner.SecurityManager.RetrieveMyAccessRights(folder.Id).CanDeleteFolder);
            Assert.True(owner.SecurityManager.Folders.CanDelete(folder));
            Assert.False(other.SecurityManager.Folders.CanDelete(folder));
            Assert.True(owner.SecurityManager.Contacts.CanEditContact(contact));
            // The other user's check uses the contact as loaded through that user's own
            // connection.
            Assert.False(other.SecurityManager.Contacts.CanEditContact(other.Contacts.GetContact(contact.Id)));
            Assert.True(owner.SecurityManager.Activities.CanEdit(call(owner)));
            Assert.False(other.SecurityManager.Activities.CanDelete(call(other)));
            // mailing lists are made by the Administrators group only
            Assert.True(owner.SecurityManager.Folders.CanAddFolder(types.First(t => t.Name == "Mailing List")));
            Assert.False(other.SecurityManager.Folders.CanAddFolder(types.First(t => t.Name == "Mailing List")));
            // The matter takes the first matter type found as its primary type.
            var matter = owner.Matters.GetMatter(owner.Matters.AddMatter(new Matter { Name = "Board " + Guid.NewGuid(),
                PrimaryProjectType = owner.Matters.FindMatterTypes(new ProjectTypeSearchCriteria(), new ProjectTypeReturnOptions()).First() }));
            // a view-only grant on the matter's members gives the other user view only
            owner.Matters.AddProjectSecurity(new ProjectSecurity { EntityId = matter.Id, EntityType = ProjectAccessEntityType.Project, GroupIdForProjectModification = other.UserId,
                ProjectAccessRights = new ProjectAccessRights { MemberAccess = new ProjectAccessRight { IsViewAllowed = true, IsEditAllowed = false } } });
            // The grant names the other user's id as the group and allows viewing members but not
            // editing them.
            Assert.True(other.SecurityManager.Projects.CanViewMember(matter));
            Assert.False(other.SecurityManager.Projects.CanEditMember(matter));
        }

        [Fact]
        public void AnalysisStatisticsCountTheActivitiesOfAMonth()
        {
            Connection connection = SignIn();
            // A new person keeps the count down to the one activity added below.
            Contact contact = AddPerson(connection, "Vera", "Quist");
            ActivityType meeting = connection.Activities.FindActivityTypes(new ActivityTypeSearchCriteria()).First(t => t.Name == "Meeting");
            // The activity falls inside the single month the criteria below cover.
            connection.Activities.AddActivity(new Activity { Summary = "Audit", ActivityType = meeting, ActivityDateTime = new DateTime(2023, 3, 14, 9, 0, 0),
                AccessRights = new ActivityAccessRights { Visibility = ActivityVisibilityIndicator.Private } }, new[] { contact });
            // Start and end name the same month and year, so the search covers just that month.
            var march = new ClientStatisticsSearchCriteria { StartMonth = 3, StartYear = 2023, EndMonth = 3, EndYear = 2023 };

            // Statistics are built first, so the new activity is counted when the month is
            // searched.
            connection.AnalysisStatistics.InitializeClientStatistics();
            Assert.Equal(1, connection.AnalysisStatistics.FindClientStatistics(march).Single(s => s.ClientListingId.Equals(contact.Id)).NumberOfActivities);
            // Purging up to the first day of the next month removes that month's statistics, so
            // the same search then comes back empty.
            connection.AnalysisStatistics.PurgeClientStatistics(new GlobalDateTime(new DateTime(2023, 4, 1)));
            Assert.Empty(connection.AnalysisStatistics.FindClientStatistics(march));
        }
    }
}
