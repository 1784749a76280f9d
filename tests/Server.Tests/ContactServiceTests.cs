using System.Linq;
using Xunit;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService;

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
    }
}
