using System;
using System.Linq;
using Interface.Foundation.Common;
using Xunit;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Data;
using ZalsaRen.InterAction.API.DotNet;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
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
    public class DotNetApiTests : IClassFixture<ApiServerFixture>
    {
        private readonly string ServerUrl;

        public DotNetApiTests(ApiServerFixture server)
        {
            ServerUrl = server.BaseAddress;
        }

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

            Assert.Equal(new[] { "Administrators", "Marketing" }, connection.Groups.FindMyGroups().Select(g => g.Name).OrderBy(n => n));
        }

        [Fact]
        public void ApplicationDefaultsComeFromTheCacheUntilRefreshed()
        {
            Connection connection = SignIn();
            DomainId id = InterActionConstants.ApplicationDefaultId.DefaultPageSize;
            string before = connection.ApplicationDefaults.GetApplicationDefault(id).Value;
            try
            {
                CoreDataStore.AppDefaults[id] = "31";
                Assert.Equal(before, connection.ApplicationDefaults.GetApplicationDefault(id).Value);

                connection.RefreshCache();
                Assert.Equal("31", connection.ApplicationDefaults.GetApplicationDefault(id).Value);
            }
            finally
            {
                CoreDataStore.AppDefaults[id] = before;
                connection.RefreshCache();
            }
        }

        [Fact]
        public void OneServerPerProcess()
        {
            new Connection("DotNetApiTests", ServerUrl);
            new Connection("DotNetApiTests", ServerUrl.Replace("127.0.0.1", "localhost").TrimEnd('/'));

            DotNetAPIException e = Assert.Throws<DotNetAPIException>(() => new Connection("DotNetApiTests", ServerUrl.Replace("/api/", "/other/")));
            Assert.Equal(ErrorCode.DotNetMultipleUriNotAllowed, e.ErrorCode);
            Assert.Equal(ServerUrl, Connection.RESTAPIUrl);
        }

        [Fact]
        public void SearchCriteriaBecomeRequestFields()
        {
            string request = new TaskSearchCriteria { ProjectId = new DomainId(42), FromProjectMilestones = true }.ToString();

            Assert.Contains("ProjectId", request);
            Assert.Contains("42", request);
            Assert.DoesNotContain("FromProjectMilestones", request);
        }

        [Fact]
        public void FindContactsChecksArgumentsAndCriteriaBeforeSending()
        {
            Connection connection = new Connection("DotNetApiTests", ServerUrl);
            PageContext page = new PageContext(PagingMode.StandardPaging);

            DotNetAPIException e = Assert.Throws<DotNetAPIException>(() => connection.Contacts.FindContacts(null, ContactReturnOptions.EasyOptions.NoPhonesAndAddresses, page));
            Assert.Equal(ErrorCode.DotNetNullManagerMethodParameter, e.ErrorCode);

            ContactSearchCriteria criteria = new ContactSearchCriteria { ContactTypeId = new DomainId(7), Folder = new Folder() };
            e = Assert.Throws<DotNetAPIException>(() => connection.Contacts.FindContacts(criteria, ContactReturnOptions.EasyOptions.NoPhonesAndAddresses, page));
            Assert.Equal(ErrorCode.DotNetCannotSpecifyMultipleFoldersOnFindContacts, e.ErrorCode);
        }

        [Fact]
        public void PagingRules()
        {
            PageContext page = new PageContext(PagingMode.NoPaging);
            Assert.Equal(PageContext.MaximumPageSize, page.PageSize);
            Assert.Equal(1, page.CurrentPage);
            Assert.Throws<ArgumentException>(() => page.CurrentPage = 0);

            DotNetAPIException e = Assert.Throws<DotNetAPIException>(() => new PageContext(PagingMode.NoPaging, 10));
            Assert.Equal(ErrorCode.DotNetPagingModeSetToNoPagingAndPageSizeSpecified, e.ErrorCode);
            Assert.Equal(10, new PageContext(PagingMode.StandardPaging, 10).PageSize);
        }
    }
}
