/*
 * Covers the relationship and custom entity services, calling each Impl with a token from a local
 * SignIn that can open sessions for different accounts. Small helpers add contacts through the
 * core director, link them with AddRelationshipImpl, and build or search "Referral" custom
 * entities, so each test reads as a chain of add, find, update and delete calls on data it has
 * just created. The relationship tests also check what the finds derive from stored links:
 * converse relationships, hidden private links of another user, mutual contacts and connections
 * through staff folders. Each group ends with requests that must be refused with a specific
 * exception.
 */
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using Xunit;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ReservedCRMService;

namespace Server.Tests
{
    public class RelationshipServiceTests
    {
        /// <summary>
        /// Opens a session for the given account and adds it to CoreSessionCache before returning
        /// its token; the services resolve tokens through that cache, so without the Add every call
        /// below would not find the session. Two accounts signed in this way give two independent
        /// tokens.
        /// </summary>
        private static string SignIn(string account, string password)
        {
            var session = new CoreSession();
            session.OpenSession(account, password);
            CoreSessionCache.Instance.Add(session);
            return session.Token;
        }

        /// <summary>
        /// Adds a contact through the core director and returns its FirmContactId as a string. When
        /// companyId is given it is parsed with DomainId.Parse and set as the contact's company in
        /// FirmContactExtended; when it is null the extended data stays null.
        /// </summary>
        private static string AddContact(string token, string name, ContactEntityTypeIndicator kind = ContactEntityTypeIndicator.Person, string companyId = null)
        {
            var contact = new ContactModel { LastName = name, DisplayName = name, ContactEntityType = kind };
            contact.FirmContactExtended = companyId == null ? null : new FirmContactExtendedModel { CompanyId = DomainId.Parse(companyId) };
            return new CoreRequest(CoreSessionCache.Instance.GetByToken(token)).Directors.ContactDirector.AddContact(contact, ContactHookUp.None).FirmContactId.ToString();
        }

        /// <summary>
        /// Links contactId to relatedContactId with the given type id under the user behind the
        /// token and returns the relationship id; isPrivate marks the link as private to that user.
        /// </summary>
        private static string Relate(string token, string contactId, string relatedContactId, string typeId, bool isPrivate = false)
        {
            return new AddRelationshipImpl().Execute(token, new AddRelationshipImpl.Parameters { Relationship = new RelationshipData { ContactId = contactId, RelatedContactId = relatedContactId, RelationshipTypeId = typeId, IsPrivate = isPrivate } }).RelationshipId;
        }

        /// <summary>
        /// Searches the relationships of one contact, asking also for the related contacts, the
        /// converse relationships and a total count. Former relationships are left out unless
        /// includeFormer is true, as the update step in the first relationship test shows.
        /// </summary>
        private static FindRelationshipsResponse Find(string token, string contactId, bool includeFormer = false)
        {
            return new FindRelationshipsImpl().Execute(token, new FindRelationshipsImpl.Parameters
            {
                SearchCriteria = new RelationshipSearchCriteriaData { ContactId = contactId, IncludeFormer = includeFormer },
                ReturnOptions = new RelationshipReturnOptionsData { IncludeRelatedContact = true, IncludeConverseRelationship = true, IncludeTotalCount = true }
            });
        }

        [Fact]
        public void RelationshipIsAddedFoundUpdatedAndDeleted()
        {
            string token = SignIn("jsmith", "Welcome1");
            string ada = AddContact(token, "Ada"), bob = AddContact(token, "Bob");

            string id = Relate(token, ada, bob, "21");
            var found = Find(token, ada);
            Assert.Equal(id, found.Relationships.Single().Id);
            Assert.Equal("Bob", found.RelatedContacts.Single().LastName);
            // The converse swaps the two contacts and carries type "22" for the stored type "21",
            // so for a link from the first contact to the second it runs from the second back to
            // the first.
            Assert.Equal(new[] { bob, ada, "22" }, new[] { found.ConverseRelationships.Single().ContactId, found.ConverseRelationships.Single().RelatedContactId, found.ConverseRelationships.Single().RelationshipTypeId });

            new UpdateRelationshipImpl().Execute(token, new UpdateRelationshipImpl.Parameters { Id = id, Relationship = new RelationshipData { Id = id, ContactId = ada, RelatedContactId = bob, RelationshipTypeId = "21", IsFormer = true, Description = "until 2020" } });
            // Setting IsFormer removes the link from the default search, while a search that
            // includes former links still returns it with its new description.
            Assert.Empty(Find(token, ada).Relationships);
            Assert.Equal("until 2020", Find(token, ada, true).Relationships.Single().Description);

            new DeleteRelationshipImpl().Execute(token, new DeleteRelationshipImpl.Parameters { RelationshipId = id });
            // Searching from the other contact with former links included counts nothing, so
            // deleting by id removes the link from both sides.
            Assert.Equal(0, Find(token, bob, true).TotalCount);
        }

        [Fact]
        public void TypesAndStrengthRangeSetsAreFound()
        {
            string token = SignIn("jsmith", "Welcome1");
            var types = new FindRelationshipTypesImpl().Execute(token, new FindRelationshipTypesImpl.Parameters { SearchCriteria = new RelationshipTypeSearchCriteriaData { CategoryName = "Business", OnlyKeyRelationshipTypes = true } });
            // Only key relationship types of the Business category are returned, and in exactly
            // this order.
            Assert.Equal(new[] { "Works With", "Advises", "Advised By" }, types.RelationshipTypes.Select(t => t.Name));
            Assert.Equal("22", types.RelationshipTypes[1].ConverseTypeId);

            var sets = new FindRelationshipStrengthRangeSetsImpl().Execute(token, new FindRelationshipStrengthRangeSetsImpl.Parameters());
            Assert.Equal(new[] { "Advisory", "Standard" }, sets.RelationshipStrengthRangeSets.Select(s => s.Name));
            // Both indexes are zero-based: the third range of the second set, "Standard", starts
            // at 71.
            Assert.Equal(71, sets.RelationshipStrengthRangeSets[1].Items[2].MinimumValue);
        }

        [Fact]
        public void RelationshipRequestsAreRefused()
        {
            string token = SignIn("jsmith", "Welcome1");
            string ada = AddContact(token, "Ada");
            // A null type id is refused with MissingArgumentException.
            Assert.Throws<MissingArgumentException>(() => Relate(token, ada, ada, null));
            // The related contact id is well formed but not stored, so the add is refused with
            // InputIdNotFoundInDatabaseException rather than creating a dangling link.
            Assert.Throws<InputIdNotFoundInDatabaseException>(() => Relate(token, ada, "FirmContact:999999", "21"));
            Assert.Throws<InputIdNotFoundInDatabaseException>(() => new DeleteRelationshipImpl().Execute(token, new DeleteRelationshipImpl.Parameters { RelationshipId = "999999.1" }));
            // A search by relationship type alone, with no contact id, is refused with
            // SimpleErrorCodeException.
            Assert.Throws<SimpleErrorCodeException>(() => new FindRelationshipsImpl().Execute(token, new FindRelationshipsImpl.Parameters { SearchCriteria = new RelationshipSearchCriteriaData { RelationshipTypeId = "21" } }));
        }

        [Fact]
        public void PrivateRelationshipsOfOthersAreOnlyCounted()
        {
            // Two different accounts are signed in, so the private link added under the first
            // token is owned by another user as seen from the second.
            string mary = SignIn("mjones", "Spring2024"), john = SignIn("jsmith", "Welcome1");
            string ada = AddContact(john, "Ada"), bob = AddContact(john, "Bob"), cy = AddContact(john, "Cy");
            Relate(mary, ada, bob, "84", true);
            Relate(john, ada, cy, "84");
            Relate(john, bob, cy, "84");

            // The second user sees only their own link from the first contact; the other user's
            // private link to the second contact is left out.
            Assert.Equal(cy, Find(john, ada).Relationships.Single().RelatedContactId);
            var count = new FindAnonymousRelationshipsCountImpl().Execute(john, new FindAnonymousRelationshipsCountImpl.Parameters { SearchCriteria = new RelationshipSearchCriteriaData { ContactId = ada } });
            // The hidden private link is still counted: the count of 1 is that single link,
            // without revealing which contacts it joins.
            Assert.Equal(1, count.Count);

            // Mutual relationships are the links that both given contacts share with a third
            // contact; here each of them is linked to the third contact by the second user.
            var mutual = new FindMutualRelationshipsImpl().Execute(john, new FindMutualRelationshipsImpl.Parameters
            {
                SearchCriteria = new MutualRelationshipSearchCriteriaData { ContactId = ada, RelatedContactId = bob },
                ReturnOptions = new MutualRelationshipReturnOptionsData { IncludeContact = true }
            });
            // One relationship per side is returned, in the order of the two contacts in the
            // criteria, and IncludeContact adds the shared contact.
            Assert.Equal(new[] { ada, bob }, mutual.Relationships.Select(r => r.ContactId));
            Assert.Equal("Cy", mutual.RelatedContacts.Single().LastName);
        }

        [Fact]
        public void ConnectionsGoThroughStaffInPersonnelFolders()
        {
            string token = SignIn("jsmith", "Welcome1");
            // The folder accepts people only and holds the staff whose links count as connections;
            // only one of the three contacts below is added to it.
            string staff = new AddFolderImpl().Execute(token, new AddFolderImpl.Parameters { Folder = new FolderData { Name = "Our staff", FolderTypeId = "15", OwnerId = "1", PersonCompanyAllowed = "PersonOnly" } }).FolderId;
            string acme = AddContact(token, "Acme", ContactEntityTypeIndicator.Company);
            // The first contact is given the company as its employer, so it counts as one of the
            // company's employees.
            string dana = AddContact(token, "Dana", companyId: acme), eve = AddContact(token, "Eve"), carl = AddContact(token, "Carl");
            new AddContactsToFolderImpl().Execute(token, new AddContactsToFolderImpl.Parameters { FolderId = staff, FirmContactIds = new List<string> { carl } });
            Relate(token, carl, dana, "21");
            Relate(token, eve, dana, "21");
            // A second link of type "85" joins the same staff member and employee.
            Relate(token, carl, dana, "85");

            var coworkers = new FindCoworkerConnectionsImpl().Execute(token, new FindCoworkerConnectionsImpl.Parameters
            {
                SearchCriteria = new CoworkerConnectionSearchCriteriaData { ContactId = acme },
                ReturnOptions = new CoworkerConnectionReturnOptionsData { IncludeRelationships = true, IncludeContacts = true }
            });
            // Only the staff member in the folder has a connection into the company, reaching its
            // employee; the contact outside the folder has none, even though it has the same kind
            // of link.
            Assert.Equal(dana, coworkers.Connections.Single(c => c.ContactId == carl).ConnectedContactIds.Single());
            // Connections.Single also proves that there is just one connection, and only its type
            // "21" link is returned; the type "85" link between the same two contacts is not.
            Assert.Equal("21", coworkers.Connections.Single().Relationships.Single().RelationshipTypeId);
            Assert.Equal("Carl", coworkers.Contacts.Single().LastName);

            var employees = new FindEmployeeConnectionsImpl().Execute(token, new FindEmployeeConnectionsImpl.Parameters
            {
                SearchCriteria = new EmployeeConnectionsSearchCriteriaData { CompanyContactId = acme, ConnectionType = "CoworkersKnow" },
                ReturnOptions = new EmployeeConnectionsReturnOptionsData { IncludeRelationships = true, IncludeContacts = true, IncludeTotalCount = true }
            });
            // With "CoworkersKnow" the company's single employee counts once, and the coworker
            // relationship returned for it is the one from the staff member.
            Assert.Equal(1, employees.TotalCount);
            Assert.Equal(carl, employees.Connections.Single().CoworkerRelationships.Single().ContactId);
            // The returned contacts are the staff member and the employee, in that order.
            Assert.Equal(new[] { "Carl", "Dana" }, employees.Contacts.Select(c => c.LastName));

            // Criteria without a contact id are refused with MissingArgumentException.
            Assert.Throws<MissingArgumentException>(() => new FindCoworkerConnectionsImpl().Execute(token, new FindCoworkerConnectionsImpl.Parameters()));
        }
    

        /// <summary>
        /// Builds add parameters for a "Referral" from alternating field identifiers and values,
        /// each value wrapped in a one-item list; for example ("Source", "Web") gives one Source
        /// field holding "Web". An odd number of arguments makes the last step read past the end of
        /// the array and throw.
        /// </summary>
        private static AddCustomEntityImpl.Parameters Referral(params string[] fieldsAndValues)
        {
            var fields = new List<CustomEntityFieldData>();
            for (int i = 0; i < fieldsAndValues.Length; i += 2)
            {
                fields.Add(new CustomEntityFieldData { CustomEntityFieldIdentifier = fieldsAndValues[i], Value = new List<object> { fieldsAndValues[i + 1] } });
            }
            return new AddCustomEntityImpl.Parameters { CustomEntity = new CustomEntityData { CustomEntityIdentifier = "Referral", Fields = fields } };
        }

        /// <summary>
        /// Finds referrals whose Source field equals the given value, returning also the entity
        /// definition and a total count so tests can check for zero matches.
        /// </summary>
        private static FindCustomEntitiesResponse FindReferrals(string token, string source)
        {
            return new FindCustomEntitiesImpl().Execute(token, new FindCustomEntitiesImpl.Parameters
            {
                SearchCriteria = new CustomEntitySearchCriteriaData { EntityIdentifier = "Referral", WhereFields = new List<CustomEntityFieldData> { new CustomEntityFieldData { CustomEntityFieldIdentifier = "Source", Value = new List<object> { source } } } },
                ReturnOptions = new CustomEntityReturnOptionsData { IncludeCustomEntityDefinition = true, IncludeTotalCount = true }
            });
        }

        [Fact]
        public void CustomEntityIsAddedFoundUpdatedAndDeleted()
        {
            string token = SignIn("jsmith", "Welcome1");
            string ada = AddContact(token, "Ada");
            string id = new AddCustomEntityImpl().Execute(token, Referral("Source", "Gala dinner", "ReferredContact", ada, "Fee", "1200")).CustomEntityId;

            // The search text differs from the stored value only in letter case and still matches,
            // so the Source filter ignores case.
            var found = FindReferrals(token, "gala dinner");
            Assert.Equal(id, found.CustomEntities.Single().Id);
            Assert.Equal("Ada", found.Contacts.Single().LastName);
            Assert.Equal("Referrals", found.CustomEntityDefinition.Single().DisplayNamePlural);

            var update = Referral("Source", "Bar association");
            update.CustomEntity.Id = id;
            // The update sends only the Source field, and the Id is given both on the parameters
            // and inside the entity.
            new UpdateCustomEntityImpl().Execute(token, new UpdateCustomEntityImpl.Parameters { Id = id, CustomEntity = update.CustomEntity });
            Assert.Equal(0, FindReferrals(token, "Gala dinner").TotalCount);
            // The Fee field left out of the update keeps its old value, so an update changes only
            // the fields it carries.
            Assert.Equal("1200", FindReferrals(token, "Bar association").CustomEntities.Single().Fields.Single(f => f.CustomEntityFieldIdentifier == "Fee").Value.Single());

            // The delete needs the entity identifier as well as the id.
            new DeleteCustomEntityImpl().Execute(token, new DeleteCustomEntityImpl.Parameters { Id = id, EntityIdentifier = "Referral" });
            Assert.Equal(0, FindReferrals(token, "Bar association").TotalCount);
        }

        [Fact]
        public void CustomEntityUpdateWhosePathNamesAnotherRecordIsRefused()
        {
            string token = SignIn("jsmith", "Welcome1");
            string ada = AddContact(token, "Ada");
            string named = new AddCustomEntityImpl().Execute(token, Referral("Source", "Law fair", "ReferredContact", ada)).CustomEntityId;
            var update = Referral("Source", "Chamber event");
            update.CustomEntity.Id = new AddCustomEntityImpl().Execute(token, Referral("Source", "Alumni lunch", "ReferredContact", ada)).CustomEntityId;

            // The parameters name one record while the entity body names another, so the update is
            // refused with InconsistentInputException.
            Assert.Throws<InconsistentInputException>(() => new UpdateCustomEntityImpl().Execute(token, new UpdateCustomEntityImpl.Parameters { Id = named, CustomEntity = update.CustomEntity }));
            // The record named in the body is unchanged after the refusal and is still found under
            // its old Source.
            Assert.Equal(1, FindReferrals(token, "Alumni lunch").TotalCount);
        }

        [Fact]
        public void CustomEntityDefinitionsAndFieldDefinitionsAreFound()
        {
            string token = SignIn("jsmith", "Welcome1");
            var definitions = new FindCustomEntityDefinitionsImpl().Execute(token, new FindCustomEntityDefinitionsImpl.Parameters { SearchCriteria = new CustomEntityDefinitionSearchCriteriaData() });
            // One custom entity definition is found, with its four field identifiers in this
            // order.
            Assert.Equal(new[] { "Source", "ReferredContact", "Matter", "Fee" }, definitions.CustomEntityDefinitions.Single().FieldDefinitions.Select(f => f.FieldIdentifier));

            var fields = new FindCustomEntityFieldDefinitionsImpl().Execute(token, new FindCustomEntityFieldDefinitionsImpl.Parameters
            {
                SearchCriteria = new CustomEntityFieldDefinitionSearchCriteriaData { EntityIdentifier = "referral" },
                ReturnOptions = new CustomEntityFieldDefinitionReturnOptionsData { IncludeTotalCount = true, SortContext = new SortContextData { SortLevels = new List<SortLevelData> { new SortLevelData { SortExpression = "Name", SortDirection = "Desc" } } } }
            });
            // With a descending sort on Name the display names come back in this order.
            Assert.Equal(new[] { "Source", "Referred contact", "Matter", "Fee" }, fields.CustomEntityFieldDefinitions.Select(f => f.DisplayName));
            Assert.Equal(4, fields.TotalCount);
            // The same request without return options returns all four field definitions.
            var plain = new FindCustomEntityFieldDefinitionsImpl().Execute(token, new FindCustomEntityFieldDefinitionsImpl.Parameters { SearchCriteria = new CustomEntityFieldDefinitionSearchCriteriaData { EntityIdentifier = "Referral" } });
            Assert.Equal(4, plain.CustomEntityFieldDefinitions.Count);
        }

        [Fact]
        public void CustomEntityRequestsAreRefused()
        {
            string token = SignIn("jsmith", "Welcome1");
            var unnamed = Referral("Source", "Web");
            unnamed.CustomEntity.CustomEntityIdentifier = null;
            // Without its entity identifier the add is refused with MissingArgumentException.
            Assert.Throws<MissingArgumentException>(() => new AddCustomEntityImpl().Execute(token, unnamed));
            // A referral without ReferredContact is refused, and ArgumentName names the missing
            // field as "Fields.ReferredContact".
            Assert.Equal("Fields.ReferredContact", Assert.Throws<MissingArgumentException>(() => new AddCustomEntityImpl().Execute(token, Referral("Source", "Web"))).ArgumentName);
            // An entity identifier with no definition is refused with
            // CustomEntityNotDefinedException.
            Assert.Throws<CustomEntityNotDefinedException>(() => new FindCustomEntityFieldDefinitionsImpl().Execute(token, new FindCustomEntityFieldDefinitionsImpl.Parameters { SearchCriteria = new CustomEntityFieldDefinitionSearchCriteriaData { EntityIdentifier = "Invoice" } }));
            // Deleting an id that does not exist is refused with
            // InputIdNotFoundInDatabaseException.
            Assert.Throws<InputIdNotFoundInDatabaseException>(() => new DeleteCustomEntityImpl().Execute(token, new DeleteCustomEntityImpl.Parameters { Id = "999999", EntityIdentifier = "Referral" }));
        }
    }
}
