/*
 * Calls the CRM and project service implementations in-process: each Execute takes a session token
 * and a Parameters object, and results or typed exceptions are checked. Tokens come from SignIn
 * (imported from CoreSignIn) or from a CoreSession opened by hand. GetByToken turns a token back
 * into its session so a ContactDirector can add or change data directly, bypassing the transport
 * layer. ContactHttpTests instead sends a signed JSON request to the host that HostFixture starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Interface.Foundation.Common;
using Xunit;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors.Authentication;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ReservedCRMService;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object;
using static Server.Tests.CoreSignIn;

namespace Server.Tests
{
    public class ContactServiceTests
    {
        [Fact]
        public void ContactIsFoundUpdatedAndDeleted()
        {
            // The session is registered in CoreSessionCache, which is where the token passed to
            // the Impl classes is looked up.
            var session = new CoreSession();
            session.OpenSession("jsmith", "Welcome1");
            CoreSessionCache.Instance.Add(session);
            string token = session.Token;
            // The contact is added as a ContactModel through the director. Its FirmContactId is
            // turned into a string because the service parameters take string ids.
            string id = new CoreRequest(session).Directors.ContactDirector.AddContact(
                new ContactModel { FirstName = "Ada", LastName = "Quill", ContactEntityType = ContactEntityTypeIndicator.Person }, ContactHookUp.None).FirmContactId.ToString();

            var got = new GetContactImpl().Execute(token, new FindContactsImpl.Parameters { SearchCriteria = new ContactSearchCriteriaData { Id = id } });
            Assert.Equal("Quill", got.Contacts.Single().LastName);
            // An empty Id is refused with MissingArgumentException rather than returning an empty
            // list.
            Assert.Throws<MissingArgumentException>(() => new GetContactImpl().Execute(token, new FindContactsImpl.Parameters { SearchCriteria = new ContactSearchCriteriaData { Id = "" } }));

            // The id is given both in Parameters and in the contact body; ErrorCode 0 marks
            // success.
            var updated = new UpdateContactImpl().Execute(token, new UpdateContactImpl.Parameters { Id = id, Contact = new ContactData { Id = id, UpdateAction = "Update", ContactEntityType = "Person", UserFirmScope = "Firm", JobTitle = "Counsel" } });
            Assert.Equal(0, updated.ErrorCode);
            // Finding the contact by the new JobTitle shows that the update was stored.
            var found = new FindContactsImpl().Execute(token, new FindContactsImpl.Parameters { SearchCriteria = new ContactSearchCriteriaData { JobTitle = "Counsel" } });
            Assert.Equal(id, found.Contacts.Single().Id);

            new DeleteContactImpl().Execute(token, new DeleteContactImpl.Parameters { ContactId = id });
            var after = new FindContactsImpl().Execute(token, new FindContactsImpl.Parameters { SearchCriteria = new ContactSearchCriteriaData { Id = id } });
            // Once the contact is deleted, searching for its id gives an empty list, not an
            // exception.
            Assert.Empty(after.Contacts);
        }

        [Fact]
        public void ContactCategoryIsAddedRenamedAndDeleted()
        {
            string token = SignIn();
            // The new category's id is taken from the add response and used for every later call.
            string id = new AddContactCategoryImpl().Execute(token, new AddContactCategoryImpl.Parameters { ContactCategory = new ContactCategoryData { Name = "Golf" } }).ContactCategoryId;
            new UpdateContactCategoryImpl().Execute(token, new UpdateContactCategoryImpl.Parameters { ContactCategoryId = id, ContactCategory = new ContactCategoryData { Id = id, Name = "Tennis" } });
            Assert.Equal("Tennis", new FindContactCategoriesImpl().Execute(token, new FindContactCategoriesImpl.Parameters { ContactCategoryId = id }).ContactCategories.Single().Name);

            new DeleteContactCategoryImpl().Execute(token, new DeleteContactCategoryImpl.Parameters { ContactCategoryId = id });
            Assert.DoesNotContain(new FindContactCategoriesImpl().Execute(token, new FindContactCategoriesImpl.Parameters()).ContactCategories, c => c.Id == id);
            // A second delete of the same id raises InputIdNotFoundInDatabaseException.
            Assert.Throws<InputIdNotFoundInDatabaseException>(() => new DeleteContactCategoryImpl().Execute(token, new DeleteContactCategoryImpl.Parameters { ContactCategoryId = id }));
            // The path id "1" and the body id "2" disagree, which is refused as inconsistent
            // input.
            Assert.Throws<InconsistentInputException>(() => new UpdateContactCategoryImpl().Execute(token, new UpdateContactCategoryImpl.Parameters { ContactCategoryId = "1", ContactCategory = new ContactCategoryData { Id = "2", Name = "x" } }));
        }

        [Fact]
        public void ContactIsFoundByEmailAndTermsAndItsUpdatesCounted()
        {
            string token = SignIn();
            // GetByToken recovers the session that SignIn registered, so the director acts as the
            // same user.
            var director = new CoreRequest(CoreSessionCache.Instance.GetByToken(token)).Directors.ContactDirector;
            var contact = new ContactData { FirstName = "Bruno", LastName = "Vettel", CompanyName = "Vettel Law", ContactEntityType = "Person", UserFirmScope = "Firm",
                ElectronicAddresses = new List<ElectronicAddressData> { new ElectronicAddressData { AddressText = "bruno@vettel.test", TypeId = "1", LocationTypeId = "1" } } };
            // ContactDataTranslator turns the transport object, e-mail address included, into a
            // model for the Add action.
            string id = director.AddContact(new ContactDataTranslator().TranslateToModel(contact, ActionType.Add), ContactHookUp.None).FirmContactId.ToString();

            var byEmail = new FindContactsByEmailImpl().Execute(token, new FindContactsByEmailImpl.Parameters { Criteria = new ContactSearchByEmailCriteriaData { EmailAddresses = new List<string> { "BRUNO@vettel.test", "x@y.test" }, UserFirmScope = "Firm" } });
            Assert.Equal(id, byEmail.Contacts.Single().Id);
            Assert.Equal(new[] { id }, byEmail.MatchedEmails.Single().ContactIds);
            var byTerms = new FindContactsByTermsImpl().Execute(token, new FindContactsByTermsImpl.Parameters { SearchCriteria = new ContactSearchByTermsCriteriaData { SearchTerms = "vett brun", UserFirmScope = "Firm" } });
            // "vett" hits the last name, the company name and the address, and "brun" hits the
            // first name and the address. The fields are expected in exactly this order.
            Assert.Equal(new[] { "FirmLastName", "FirmCompanyName", "FirmFirstName", "FirmElectronicAddress" }, byTerms.MatchedContacts.Single().MatchedFields);
            // "Nobody" is not a valid UserFirmScope, so the enum check throws.
            Assert.Throws<InvalidArgumentEnumeratedValueException>(() => new FindContactsByTermsImpl().Execute(token, new FindContactsByTermsImpl.Parameters { SearchCriteria = new ContactSearchByTermsCriteriaData { SearchTerms = "x", UserFirmScope = "Nobody" } }));

            // Passing null parameters still returns the single collection of the signed-in user.
            Assert.Equal("1001", new GetMyContactCollectionImpl().Execute(token, null).ContactCollections.Single().UserId);
            new AddContactToMyCollectionImpl().Execute(token, new AddContactToMyCollectionImpl.Parameters { FirmContactId = id });
            // TotalCount is an int?, so the count is compared as a nullable after one more update.
            int? before = new FindContactUpdatesImpl().Execute(token, new FindContactUpdatesImpl.Parameters()).TotalCount;
            // The contact was added to My Collection first; this director update must raise the
            // update count by one.
            director.UpdateContact(new ContactModel { Id = DomainId.Parse(id), JobTitle = "Partner" });
            Assert.Equal(before + 1, new FindContactUpdatesImpl().Execute(token, new FindContactUpdatesImpl.Parameters()).TotalCount);
        }

        [Fact]
        public void ContactAlertsAreTheContactsActivitiesInTheRange()
        {
            string token = SignIn();
            string id = new CoreRequest(CoreSessionCache.Instance.GetByToken(token)).Directors.ContactDirector.AddContact(
                new ContactModel { LastName = "Alertee", ContactEntityType = ContactEntityTypeIndicator.Person }, ContactHookUp.None).FirmContactId.ToString();
            // One activity falls before the range start (March) and one after it (May).
            foreach (string date in new[] { "2026-03-01T09:00:00", "2026-05-01T09:00:00" })
            {
                // The activities use ActivityTypeId "2", and the alert below is expected to report
                // ActivityTypeGroupId "1".
                new AddActivityImpl().Execute(token, new AddActivityImpl.Parameters { ContactIds = new List<string> { id }, Activity = new ActivityData { ActivityDateTime = date, ActivityTypeId = "2", Summary = "Call",
                    Regarding = new ActivityRegardingData { RegardingType = "Global" }, AccessRights = new ActivityAccessRightsData { RestrictEditIndicator = "Everyone", Visibility = "UseVisibilityGroup" } } });
            }

            // FromDate is set with no ToDate, so only the May activity is counted: TotalCount 1.
            var alerts = new FindContactAlertsImpl().Execute(token, new FindContactAlertsImpl.Parameters
            {
                Criteria = new ContactAlertSearchCriteriaData { ContactId = id, ContactAlertDateRange = new SimpleDateRangeData { FromDate = "2026-04-01T00:00:00" } },
                ReturnOptions = new ContactAlertReturnOptionsData { IncludeTotalCount = true, IncludeContacts = true }
            });
            Assert.Equal(1, alerts.TotalCount);
            Assert.Equal("1", alerts.ContactAlerts.Single().ActivityTypeGroupId);
            Assert.Equal("Alertee", alerts.Contacts.Single().LastName);
            // This request has no Criteria, and the unknown sort expression "Nonsense" is expected
            // to be refused.
            Assert.Throws<InvalidArgumentEnumeratedValueException>(() => new FindContactAlertsImpl().Execute(token, new FindContactAlertsImpl.Parameters
            {
                ReturnOptions = new ContactAlertReturnOptionsData { SortContext = new SortContextData { SortLevels = new List<SortLevelData> { new SortLevelData { SortExpression = "Nonsense" } } } }
            }));
        }

        /// <summary>
        /// Creates a project of primary type "5301", links the contact to it and returns the
        /// project id. The status and outcome go into field definitions "9006" and "9017", and a
        /// fixed date into "9010".
        /// </summary>
        private static string AddOpportunity(string token, string name, string contactId, string status, string outcome)
        {
            var fields = new[] { Tuple.Create("9006", status), Tuple.Create("9017", outcome), Tuple.Create("9010", "2026-06-01") };
            string id = new AddProjectImpl().Execute(token, new AddProjectImpl.Parameters { Project = new ProjectData { Name = new FieldValueData { Value = name }, PrimaryType = new FieldValueData { Value = "5301" },
                Fields = fields.Select(f => new ProjectFieldData { DefinitionId = f.Item1, Values = new List<FieldValueData> { new FieldValueData { Value = f.Item2 } } }).ToList() } }).Id;
            new AddContactToProjectImpl().Execute(token, new AddContactToProjectImpl.Parameters { ProjectId = id, FirmContactId = contactId });
            return id;
        }

        [Fact]
        public void ProjectSummaryCountsTheContactsOpportunities()
        {
            string token = SignIn();
            string id = new CoreRequest(CoreSessionCache.Instance.GetByToken(token)).Directors.ContactDirector.AddContact(
                new ContactModel { LastName = "Summed", ContactEntityType = ContactEntityTypeIndicator.Person }, ContactHookUp.None).FirmContactId.ToString();
            // Three bids: one open, and two closed with outcomes "6" and "7".
            AddOpportunity(token, "Bid A", id, "Open", "");
            AddOpportunity(token, "Bid B", id, "Closed", "6");
            AddOpportunity(token, "Bid C", id, "Closed", "7");

            // Both history-day settings are 0 and every include flag is set.
            var summary = new GetProjectSummaryImpl().Execute(token, new GetProjectSummaryImpl.Parameters { SearchData = new ProjectSummaryDetailSearchCriteriaData { Id = id, OpportunitiesHistoryDays = 0, WonOpportunitiesHistoryDays = 0 },
                ReturnOptionsData = new ProjectSummaryReturnOptionsData { IncludeFlagsValue = ProjectSummaryReturnOptionsData.IncludeFlags.All } });
            Assert.Equal(1, summary.OpportunityTypes.Single(t => t.Name == "New Business").Count);
            Assert.Equal(50, summary.WonOpportunities);
            var won = new FindProjectSummaryItemsImpl().Execute(token, new FindProjectSummaryItemsImpl.Parameters { SearchData = new ProjectSummaryItemsSearchCriteriaData { Id = id, ModuleId = "300",
                OpportunitiesFilter = ProjectSummarySearchData.TypeStatusFilters.AllWon, OpportunitiesHistoryDays = 0 }, PageContext = new PageContextData() });
            // With the AllWon filter only "Bid B" comes back, so outcome "6" counts as won and "7"
            // does not.
            Assert.Equal("Bid B", won.Projects.Single().Name);
            // Leaving out SearchData is refused with InvalidArgumentException.
            Assert.Throws<InvalidArgumentException>(() => new GetProjectSummaryImpl().Execute(token, new GetProjectSummaryImpl.Parameters { ReturnOptionsData = new ProjectSummaryReturnOptionsData() }));
        }

        [Fact]
        public void ContactSummaryCountsActivitiesAndMemberships()
        {
            string token = SignIn();
            string id = new CoreRequest(CoreSessionCache.Instance.GetByToken(token)).Directors.ContactDirector.AddContact(new ContactModel { LastName = "Summary", ContactEntityType = ContactEntityTypeIndicator.Person }, ContactHookUp.None).FirmContactId.ToString();
            // Activities dated 10 and 5 days ago and 3 days ahead, relative to now. This gives
            // PastActivities 2 and UpcomingActivities 1 below.
            foreach (int days in new[] { -10, -5, 3 })
            {
                // The "s" format writes a sortable local date and time with no offset.
                new AddActivityImpl().Execute(token, new AddActivityImpl.Parameters { ContactIds = new List<string> { id }, Activity = new ActivityData { ActivityDateTime = DateTime.Now.AddDays(days).ToString("s"), ActivityTypeId = "1", Summary = "Met " + days,
                    Regarding = new ActivityRegardingData { RegardingType = "Global" }, AccessRights = new ActivityAccessRightsData { RestrictEditIndicator = "Everyone", Visibility = "UseVisibilityGroup" } } });
            }
            string folder = new AddFolderImpl().Execute(token, new AddFolderImpl.Parameters { Folder = new FolderData { Name = "Cards", FolderTypeId = "2", FolderClassId = "2", OwnerId = "1", PersonCompanyAllowed = "PersonOnly" } }).FolderId;
            // Putting the contact in this one folder is what makes Memberships equal 1.
            new AddContactsToFolderImpl().Execute(token, new AddContactsToFolderImpl.Parameters { FolderId = folder, FirmContactIds = new List<string> { id } });

            var summary = new GetContactSummaryImpl().Execute(token, new GetContactSummaryImpl.Parameters { ContactId = id, ReturnOptionsData = new ContactSummaryReturnOptionsData() });
            Assert.Equal("Summary", summary.Contact.LastName);
            Assert.Equal(2, summary.PastActivities);
            Assert.Equal(1, summary.UpcomingActivities);
            Assert.Equal(1, summary.Memberships);
            // ReturnOptionsData is required even when empty: leaving it out throws
            // InvalidArgumentException.
            Assert.Throws<InvalidArgumentException>(() => new GetContactSummaryImpl().Execute(token, new GetContactSummaryImpl.Parameters { ContactId = id }));
        }

        [Fact]
        public void AddedContactKeepsItsPhoneAndIsRefusedWithoutEntityType()
        {
            string token = SignIn();
            // With the "FirmAndUser" scope, both a firm contact and a user contact are created.
            // The user contact's id is expected to start with "UserContact".
            var added = new AddContactImpl().Execute(token, new AddContactImpl.Parameters { Contact = new ContactData { LastName = "Orr", ContactEntityType = "Person", UserFirmScope = "FirmAndUser",
                Phones = new List<PhoneData> { new PhoneData { PhoneNumber = "555-0100", TypeId = "1", LocationTypeId = "1" } } } });
            Assert.StartsWith("UserContact", added.UserContactId);
            var got = new GetContactImpl().Execute(token, new FindContactsImpl.Parameters { SearchCriteria = new ContactSearchCriteriaData { Id = added.FirmContactId } });
            // The stored phone's ContactId is the firm contact's id.
            Assert.Equal(added.FirmContactId, got.Contacts.Single().Phones.Single().ContactId);
            var copy = new GetContactImpl().Execute(token, new FindContactsImpl.Parameters { SearchCriteria = new ContactSearchCriteriaData { Id = added.UserContactId } }).Contacts.Single();
            // The user copy points back to the firm contact through AssociatedId, and its
            // DisplayName is the last name alone.
            Assert.Equal(added.FirmContactId, copy.UserContactExtendedData.AssociatedId);
            Assert.Equal("Orr", copy.DisplayName);
            // Without ContactEntityType the add is refused with MissingArgumentException.
            Assert.Throws<MissingArgumentException>(() => new AddContactImpl().Execute(token, new AddContactImpl.Parameters { Contact = new ContactData { LastName = "Orr", UserFirmScope = "Firm" } }));
        }

        [Fact]
        public void ContactUpdateAppliesEachItemsActionAndRenamesTheContact()
        {
            string token = SignIn();
            // The helper always sets LocationTypeId "1"; only the number and TypeId vary.
            Func<string, string, PhoneData> phone = (number, type) => new PhoneData { PhoneNumber = number, TypeId = type, LocationTypeId = "1" };
            string id = new AddContactImpl().Execute(token, new AddContactImpl.Parameters { Contact = new ContactData { FirstName = "Ada", LastName = "Brook", ContactEntityType = "Person", UserFirmScope = "Firm",
                Phones = new List<PhoneData> { phone("555-0100", "1"), phone("555-0101", "1") },
                ElectronicAddresses = new List<ElectronicAddressData> { new ElectronicAddressData { AddressText = "ada@brook.test", TypeId = "1", LocationTypeId = "1" } } } }).FirmContactId;
            Func<ContactData> get = () => new GetContactImpl().Execute(token, new FindContactsImpl.Parameters { SearchCriteria = new ContactSearchCriteriaData { Id = id } }).Contacts.Single();
            // The stored phones are read back to get the ids that the update below targets.
            List<PhoneData> phones = get().Phones;
            // TypeId "1" on an electronic address reads back as "Business E-mail".
            Assert.Equal("Business E-mail", get().ElectronicAddresses.Single().Type);

            PhoneData added = phone("555-0300", "2");
            added.UpdateAction = "Add";
            // One update carries three item actions: it updates the first phone's number, deletes
            // the second and adds a new one. It also changes the last name to "Stone".
            new UpdateContactImpl().Execute(token, new UpdateContactImpl.Parameters { Id = id, Contact = new ContactData { Id = id, UpdateAction = "Update", ContactEntityType = "Person", UserFirmScope = "Firm", FirstName = "Ada", LastName = "Stone",
                Phones = new List<PhoneData> { new PhoneData { Id = phones[0].Id, UpdateAction = "Update", PhoneNumber = "555-0199" }, new PhoneData { Id = phones[1].Id, UpdateAction = "Delete" }, added } } });
            ContactData updated = get();
            Assert.Equal("Ada Stone", updated.DisplayName);
            // The expected list shows the updated phone first and the added one second. Phone type
            // "1" reads as "Business" and "2" as "Mobile".
            Assert.Equal(new[] { "555-0199 Business", "555-0300 Mobile" }, updated.Phones.Select(p => p.PhoneNumber + " " + p.Type));
            // Builds a deferred update of one phone by id, so that Assert.Throws can run it.
            Func<string, Action> updatePhone = phoneId => () => new UpdateContactImpl().Execute(token, new UpdateContactImpl.Parameters { Id = id, Contact = new ContactData { Id = id, ContactEntityType = "Person", UserFirmScope = "Firm",
                Phones = new List<PhoneData> { new PhoneData { Id = phoneId, UpdateAction = "Update", PhoneNumber = "555-0111" } } } });
            // The second phone was deleted above, so updating it raises
            // InputIdNotFoundInDatabaseException.
            Assert.Throws<InputIdNotFoundInDatabaseException>(updatePhone(phones[1].Id));
            // Id "7" instead raises InvalidArgumentException naming "Phone.Id".
            Assert.Equal("Phone.Id", Assert.Throws<InvalidArgumentException>(updatePhone("7")).ArgumentName);
        }
    }

    /// <summary>
    /// IClassFixture gives every test in this class the same HostFixture instance.
    /// </summary>
    public class ContactHttpTests : IClassFixture<HostFixture>
    {
        private readonly HostFixture m_Server;

        public ContactHttpTests(HostFixture server)
        {
            m_Server = server;
        }

        [Fact]
        public void BatchAddGoesOnPastARefusedContact()
        {
            var client = new WebClient { Encoding = System.Text.Encoding.UTF8 };
            // The authentication configuration is fetched without headers. Its HMAC key and public
            // key are stored in BehaviorConstants before the password and signature headers below
            // are built.
            var configuration = Read<GetAuthenticationConfigurationResponse>(client.DownloadString(m_Server.BaseAddress + "ConfigurationService.svc/IAServer/AuthenticationConfiguration"));
            BehaviorConstants.HmacKeyForClient = configuration.HMACKey;
            BehaviorConstants.APIPublicKeyForClient = configuration.APIPublicKeyForEncryption;
            // The same timestamp goes into the x-ln-timestamp header and into the signature.
            string stamp = DateTime.Now.ToString(BehaviorConstants.UniversalDateTimeFormat);
            client.Headers["x-ln-username"] = "jsmith";
            client.Headers["x-ln-password"] = AuthHelper.EncryptForTransport("Welcome1");
            client.Headers["x-ln-authtype"] = "InterActionLogin";
            client.Headers["x-ln-timestamp"] = stamp;
            // The signed method and path are "POST /contact/addbatch", in lower case, while the
            // request URL uses "Contact/addBatch".
            client.Headers["x-ln-authentication"] = ClientBehaviorHelper.GenerateSignature("POST /contact/addbatch", "jsmith", stamp);
            client.Headers["Content-Type"] = "application/json";
            string body = "{\"contacts\":[{\"LastName\":\"Kwon\",\"ContactEntityType\":\"Person\",\"UserFirmScope\":\"Firm\"},{\"LastName\":\"NoType\",\"UserFirmScope\":\"Firm\"}],\"addOptions\":{}}";
            string text;
            // A batch with a refused item may come back with an error status, which makes
            // WebClient throw. The body is then read from the exception's response. The filter
            // lets exceptions with no response propagate.
            try
            {
                text = client.UploadString(m_Server.BaseAddress + "CRMService.svc/Contact/addBatch", body);
            }
            catch (WebException ex) when (ex.Response != null)
            {
                text = new System.IO.StreamReader(ex.Response.GetResponseStream()).ReadToEnd();
            }
            // The batch as a whole reports AddBatchError. The first contact is still added with a
            // FirmContact id, and the second, which has no ContactEntityType, gets
            // MissingArgument.
            var response = Read<AddContactsResponse>(text);
            Assert.Equal(ZalsaRen.InterAction.API.Common.ErrorCode.AddBatchError, response.ErrorCode);
            Assert.StartsWith("FirmContact", response.AddContactResponses[0].FirmContactId);
            Assert.Equal(ZalsaRen.InterAction.API.Common.ErrorCode.MissingArgument, response.AddContactResponses[1].ErrorCode);
        }

        private static T Read<T>(string json)
        {
            // Reads the text as UTF-8 bytes and deserializes them as T with
            // DataContractJsonSerializer.
            return (T)new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(T)).ReadObject(new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(json)));
        }
    }
}
