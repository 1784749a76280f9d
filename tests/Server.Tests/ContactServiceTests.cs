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
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ReservedCRMService;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object;

namespace Server.Tests
{
    public class ContactServiceTests
    {
        [Fact]
        public void ContactIsFoundUpdatedAndDeleted()
        {
            var session = new CoreSession();
            session.OpenSession("jsmith", "Welcome1");
            CoreSessionCache.Instance.Add(session);
            string token = session.Token;
            string id = new CoreRequest(session).Directors.ContactDirector.AddContact(
                new ContactModel { FirstName = "Ada", LastName = "Quill", ContactEntityType = ContactEntityTypeIndicator.Person }, ContactHookUp.None).FirmContactId.ToString();

            var got = new GetContactImpl().Execute(token, new FindContactsImpl.Parameters { SearchCriteria = new ContactSearchCriteriaData { Id = id } });
            Assert.Equal("Quill", got.Contacts.Single().LastName);

            var updated = new UpdateContactImpl().Execute(token, new UpdateContactImpl.Parameters { Id = id, Contact = new ContactData { Id = id, UpdateAction = "Update", ContactEntityType = "Person", UserFirmScope = "Firm", JobTitle = "Counsel" } });
            Assert.Equal(0, updated.ErrorCode);
            var found = new FindContactsImpl().Execute(token, new FindContactsImpl.Parameters { SearchCriteria = new ContactSearchCriteriaData { JobTitle = "Counsel" } });
            Assert.Equal(id, found.Contacts.Single().Id);

            new DeleteContactImpl().Execute(token, new DeleteContactImpl.Parameters { ContactId = id });
            var after = new FindContactsImpl().Execute(token, new FindContactsImpl.Parameters { SearchCriteria = new ContactSearchCriteriaData { Id = id } });
            Assert.Empty(after.Contacts);
        }

        private static string SignIn()
        {
            var session = new CoreSession();
            session.OpenSession("jsmith", "Welcome1");
            CoreSessionCache.Instance.Add(session);
            return session.Token;
        }

        [Fact]
        public void ContactCategoryIsAddedRenamedAndDeleted()
        {
            string token = SignIn();
            string id = new AddContactCategoryImpl().Execute(token, new AddContactCategoryImpl.Parameters { ContactCategory = new ContactCategoryData { Name = "Golf" } }).ContactCategoryId;
            new UpdateContactCategoryImpl().Execute(token, new UpdateContactCategoryImpl.Parameters { ContactCategoryId = id, ContactCategory = new ContactCategoryData { Id = id, Name = "Tennis" } });
            Assert.Equal("Tennis", new FindContactCategoriesImpl().Execute(token, new FindContactCategoriesImpl.Parameters { ContactCategoryId = id }).ContactCategories.Single().Name);

            new DeleteContactCategoryImpl().Execute(token, new DeleteContactCategoryImpl.Parameters { ContactCategoryId = id });
            Assert.DoesNotContain(new FindContactCategoriesImpl().Execute(token, new FindContactCategoriesImpl.Parameters()).ContactCategories, c => c.Id == id);
            Assert.Throws<InputIdNotFoundInDatabaseException>(() => new DeleteContactCategoryImpl().Execute(token, new DeleteContactCategoryImpl.Parameters { ContactCategoryId = id }));
            Assert.Throws<InconsistentInputException>(() => new UpdateContactCategoryImpl().Execute(token, new UpdateContactCategoryImpl.Parameters { ContactCategoryId = "1", ContactCategory = new ContactCategoryData { Id = "2", Name = "x" } }));
        }

        [Fact]
        public void ContactIsFoundByEmailAndTermsAndItsUpdatesCounted()
        {
            string token = SignIn();
            var director = new CoreRequest(CoreSessionCache.Instance.GetByToken(token)).Directors.ContactDirector;
            var contact = new ContactData { FirstName = "Bruno", LastName = "Vettel", CompanyName = "Vettel Law", ContactEntityType = "Person", UserFirmScope = "Firm",
                ElectronicAddresses = new List<ElectronicAddressData> { new ElectronicAddressData { AddressText = "bruno@vettel.test", TypeId = "1", LocationTypeId = "1" } } };
            string id = director.AddContact(new ContactDataTranslator().TranslateToModel(contact, ActionType.Add), ContactHookUp.None).FirmContactId.ToString();

            var byEmail = new FindContactsByEmailImpl().Execute(token, new FindContactsByEmailImpl.Parameters { Criteria = new ContactSearchByEmailCriteriaData { EmailAddresses = new List<string> { "BRUNO@vettel.test", "x@y.test" }, UserFirmScope = "Firm" } });
            Assert.Equal(id, byEmail.Contacts.Single().Id);
            Assert.Equal(new[] { id }, byEmail.MatchedEmails.Single().ContactIds);
            var byTerms = new FindContactsByTermsImpl().Execute(token, new FindContactsByTermsImpl.Parameters { SearchCriteria = new ContactSearchByTermsCriteriaData { SearchTerms = "vett brun", UserFirmScope = "Firm" } });
            Assert.Equal(new[] { "LastName", "CompanyName", "FirstName", "Email" }, byTerms.MatchedContacts.Single().MatchedFields);
            Assert.Throws<InvalidArgumentEnumeratedValueException>(() => new FindContactsByTermsImpl().Execute(token, new FindContactsByTermsImpl.Parameters { SearchCriteria = new ContactSearchByTermsCriteriaData { SearchTerms = "x", UserFirmScope = "Nobody" } }));

            Assert.Equal("1001", new GetMyContactCollectionImpl().Execute(token, null).ContactCollections.Single().UserId);
            new AddContactToMyCollectionImpl().Execute(token, new AddContactToMyCollectionImpl.Parameters { FirmContactId = id });
            int? before = new FindContactUpdatesImpl().Execute(token, new FindContactUpdatesImpl.Parameters()).TotalCount;
            director.UpdateContact(new ContactModel { Id = DomainId.Parse(id), JobTitle = "Partner" });
            Assert.Equal(before + 1, new FindContactUpdatesImpl().Execute(token, new FindContactUpdatesImpl.Parameters()).TotalCount);
        }
    }
}
