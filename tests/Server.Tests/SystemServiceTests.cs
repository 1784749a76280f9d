/*
 * Calls system-service implementation classes directly, using a token from CoreSignIn.SignIn, with
 * no HTTP host in between. One test reads seeded defaults, users, groups, locale and user defaults
 * through chained lookups. The other logs an entry with a unique message, then checks that
 * archiving finds it and that archiving after a purge does not.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.SystemService;
using static Server.Tests.CoreSignIn;

namespace Server.Tests
{
    public class SystemServiceTests
    {
        [Fact]
        public void DefaultsUsersAndGroupsComeFromTheCore()
        {
            string token = SignIn();
            var defaults = new FindApplicationDefaultsImpl().Execute(token, new FindApplicationDefaultsImpl.Parameters { SearchCriteriaData = new ApplicationDefaultSearchCriteriaData { Name = "DefaultPageSize" } });
            Assert.Equal("25", defaults.ApplicationDefaults.Single().DatabaseValue);
            var users = new FindUsersImpl().Execute(token, new FindUsersImpl.Parameters { SearchCriteria = new UserSearchCriteriaData { AccountName = "mjones" } });
            Assert.Equal("mjones", users.Users.Single().AccountName);
            // An empty basic criteria object combined with advanced criteria is refused with
            // SimpleErrorCodeException.
            Assert.Throws<ZalsaRen.InterAction.API.Core.Exceptions.SimpleErrorCodeException>(() => new FindUsersImpl().Execute(token,
                new FindUsersImpl.Parameters { SearchCriteria = new UserSearchCriteriaData(), AdvancedSearchCriteria = new UserAdvancedSearchCriteriaData() }));
            // The user id found above feeds the group, locale and user-default lookups that
            // follow.
            var groups = new FindGroupsImpl().Execute(token, new FindGroupsImpl.Parameters { SearchCriteria = new GroupSearchCriteriaData { UserId = users.Users.Single().Id } });
            Assert.Equal("Marketing", groups.Groups.Single().Name);
            var locale = new GetUserLocaleImpl().Execute(token, new GetUserLocaleImpl.Parameters { UserID = users.Users.Single().Id });
            Assert.Equal("en-GB", locale.Locale);
            var userDefaults = new FindUserDefaultsImpl().Execute(token, new FindUserDefaultsImpl.Parameters { SearchCriteria = new UserDefaultSearchCriteriaData { UserId = users.Users.Single().Id } });
            Assert.Equal("25", userDefaults.UserDefaults.Single().Value);
            Assert.Equal(0, new RefreshServerCacheImpl().Execute(token, new RefreshServerCacheImpl.Request()).ErrorCode);
        }

        [Fact]
        public void LoggedEntryIsArchivedThenPurged()
        {
            string token = SignIn();
            // A fresh GUID as the message lets the archive check find this entry alone among any
            // others in the log.
            string message = Guid.NewGuid().ToString();
            new LogImpl().Execute(token, new LogImpl.Parameters { LogEntry = new LogEntryData { ApplicationId = "1", ClassName = "Probe", MethodName = "Run", LogMessage = message, Level = "Error" } });
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            // The window spans one hour either side of now, in local time without an offset, so
            // the entry just logged falls inside it.
            string from = DateTime.Now.AddHours(-1).ToString("yyyy-MM-ddTHH:mm:ss"), to = DateTime.Now.AddHours(1).ToString("yyyy-MM-ddTHH:mm:ss");
            new ArchiveDatabaseLogImpl().Execute(token, new ArchiveDatabaseLogImpl.Parameters { StartDateTime = from, EndDateTime = to, FilePath = folder });
            // Single also asserts that the archive wrote exactly one file into the new folder.
            Assert.Contains(message, File.ReadAllText(Directory.GetFiles(folder).Single()));
            new PurgeDatabaseLogImpl().Execute(token, new PurgeDatabaseLogImpl.Parameters { PurgeBeforeDateTime = to });
            // The after prefix tells the second archive file apart from the first in the same
            // folder.
            new ArchiveDatabaseLogImpl().Execute(token, new ArchiveDatabaseLogImpl.Parameters { StartDateTime = from, EndDateTime = to, FilePath = folder, FilePrefix = "after" });
            Assert.DoesNotContain(message, File.ReadAllText(Directory.GetFiles(folder, "after*").Single()));
        }
    }
}
