/*
 * Runs two pane and window actions against the shared WebApiServer with a freshly loaded add-in.
 * The first turns on Graph and both diary-date outputs through company settings, sets the registry
 * flag for the new Outlook and stores a Graph token. It then checks that a letter's diary date
 * becomes exactly one task and one event on a local Graph server. The second saves the users
 * window's rows and checks the exact sequence of calls sent. The constructor resets the
 * offline-mode statics, and Dispose unloads the add-in, removes the answers and restores the
 * Outlook flag along with its cached reading.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using GraphApi;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SoldeTo;
using SoldeTo.Common;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.OfflineMode;
using SoldeTo.DiaryDate;
using SoldeTo.GraphAPI;
using SoldeTo.VSTOAuthor;
using Xunit;

namespace AddIn.Tests
{
    /// <summary>
    /// The letter pane's diary date and the users window's save, from behind the licence gate. Pane and
    /// window are WPF, which cannot open here: the test runs what their OK runs.
    /// </summary>
    [Collection("WebApi")]
    public class DiaryDateAndAuthorsTests : IDisposable
    {
        /// <summary>
        /// Address the first test's GraphApiServer listens on; Graph reads back from it.
        /// </summary>
        private const string GraphUrl = "http://127.0.0.1:47651/v1.0/";
        private const string OutlookPreferences = @"HKEY_CURRENT_USER\SOFTWARE\Microsoft\Office\16.0\Outlook\Preferences";
        /// <summary>
        /// Every method either test answers. The first is used only by the diary test and the rest
        /// by the authors test through Skip(1); Dispose removes all of them.
        /// </summary>
        private static readonly string[] Methods = { "GetCompanySettings", "GetSetCurrentAuthorId", "SetFavouriteAuthorACompany", "SetFavouriteAuthorOfficeLocation", "SetFavouriteAuthorLanguage" };
        private readonly WebApiServer server;
        private readonly ThisAddIn addIn;

        public DiaryDateAndAuthorsTests(WebApiServer server)
        {
            // Offline-mode statics are reset so that calls reach the server instead of a cached or
            // forced offline answer.
            this.server = server;
            OfflineModeManager.ForcedOfflineDate = null;
            OfflineModeManager.IsOffline = null;
            OfflineModeManager.Responses.Clear();
            OfflineModeManager.CachedResponseSignatures = null;
            var word = new Application();
            word.Documents.Add();
            addIn = ThisAddIn.Load(word);
        }

        public void Dispose()
        {
            addIn.Unload();
            foreach (string method in Methods)
                server.Answers.TryRemove(method, out _);
            WebApiServer.ForgetCompanySettings();
            // Restores the flag that the diary test sets to 1.
            Registry.SetValue(OutlookPreferences, "UseNewOutlook", 0);
            ForgetOutlookKind();
        }

        /// <summary>The add-in reads once per process whether the new Outlook is in use.</summary>
        private static void ForgetOutlookKind() =>
            typeof(GraphAPIAuthenticator).GetField("usesNewOutlook", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);

        /// <summary>
        /// Reads a Graph resource with the same bearer token the server was started with, and
        /// parses the JSON reply.
        /// </summary>
        private static JToken Graph(string path)
        {
            using (var client = new WebClient())
            {
                client.Headers["Authorization"] = "Bearer graph-token";
                return JToken.Parse(client.DownloadString(GraphUrl + path));
            }
        }

        [Fact]
        public void A_letters_diary_date_becomes_a_Graph_task_and_event_when_the_firm_uses_Graph_with_the_new_Outlook()
        {
            // The General section turns on Graph for contact search; the Letters section enables
            // the diary date with both its task and its appointment.
            var settings = new { Sections = new[] {
                new { SectionName = "General", KeyValues = new Dictionary<string, string> { ["ContactSearchUseMicrosoftGraph"] = "true" } },
                new { SectionName = "Letters", KeyValues = new Dictionary<string, string> { ["DiaryDateEnabled"] = "true", ["DiaryDateOutlookTaskEnabled"] = "true", ["DiaryDateOutlookAppointmentEnabled"] = "true" } } } };
            // The settings go inside the StatusCode and Data envelope that the other answers also
            // use.
            server.Answers["GetCompanySettings"] = q => (200, JsonConvert.SerializeObject(new { StatusCode = 200, Data = settings }));
            // Cached company settings are dropped so that the answer above is the one read.
            WebApiServer.ForgetCompanySettings();
            Registry.SetValue(OutlookPreferences, "UseNewOutlook", 1);
            // The new-Outlook flag is read once per process, so its cached reading is cleared
            // after the registry changes.
            ForgetOutlookKind();
            // The Graph server stops when the using block ends, after the assertions.
            using (new GraphApiServer(GraphUrl, "graph-token"))
            {
                // The token a sign-in would have stored.
                GraphAPIAuthenticator.VELVIREN_FOLDER = Path.Combine(Path.GetTempPath(), "addin-diary-" + Guid.NewGuid()) + Path.DirectorySeparatorChar;
                // Both expirations lie in the future, and the permissions include read-write
                // access to tasks and calendars.
                new GraphAPIAuthenticator().StoreTokens(new Tokens
                {
                    OAuthResponse = new OAuthResponse { access_token = "graph-token" },
                    Permissions = new List<string> { "offline_access", "contacts.read", "user.readbasic.all", "contacts.read.shared", "tasks.readwrite", "calendars.readwrite" },
                    AccessTokenExpiration = DateTime.UtcNow.AddHours(1),
                    RefreshTokenExpiration = DateTime.UtcNow.AddDays(14)
                });

                // As the letter pane does: its creator when it opens, its OK with "task and
                // appointment" for 20 April.
                var creator = DiaryDateOutlookManager.GetDiaryDateTaskAppointmentCreator();
                // The letter is dated 6 April; 20 April is the diary date that the task's due date
                // and the event's start must carry.
                DiaryDateOutlookManager.CreateDiaryDate(creator, new PaneDTO { ReLine = "Lease renewal", FileNumber = "77-3", Date = new DateTime(2026, 4, 6) },
                    DiaryDateOptions.CreateOutlookAppointmentAndOutlookTask, new DateTime(2026, 4, 20));

                // Single fails if the diary date made no task or more than one.
                var task = Graph("me/todo/lists/Tasks/tasks")["value"].Single();
                var appointment = Graph("me/events")["value"].Single();
                // The title joins the Re line and the file number.
                Assert.Equal("Lease renewal, Our File #: 77-3", (string)task["title"]);
                Assert.Equal(new DateTime(2026, 4, 20), (DateTime)task["dueDateTime"]["dateTime"]);
                Assert.Equal(new DateTime(2026, 4, 20), (DateTime)appointment["start"]["dateTime"]);
                Assert.StartsWith("Follow-up on letter dated: ", (string)appointment["body"]["content"]);
            }
        }

        [Fact]
        public void An_author_made_current_in_the_users_window_is_saved_with_company_office_and_language()
        {
            // Every method except GetCompanySettings answers with success.
            foreach (string method in Methods.Skip(1))
                server.Answers[method] = q => (200, "{\"StatusCode\":200,\"Data\":true}");
            // This count lets the final assertion skip queries recorded by earlier tests.
            int before = server.Queries.Count;

            // The window's rows after the user made author 9 the current author at company 3, office 5,
            // in French (Canada); the assistant row is untouched.
            var viewModel = new ManageUsersViewModel { FavouriteAuthors = new ObservableCollection<FavouriteAuthor> {
                new FavouriteAuthor { Id = 9, Role = UserAssignedRole.CurrentAuthor, ACompanyId = 3, OfficeLocationId = 5, LanguageID = MsoLanguageID.msoLanguageIDFrenchCanadian, HasChanged = true },
                new FavouriteAuthor { Id = 12, Role = UserAssignedRole.CurrentAssistant, ACompanyId = 1 } } };
            // 1033 is the language passed in; the returned 3084 is the French (Canada) id from the
            // current-author row.
            int languageId = CurrentAuthorSettings.SaveFavouriteAuthors(viewModel, 1033, out bool sent);

            Assert.True(sent);
            Assert.Equal(3084, languageId);
            // Saving clears the row's change flag.
            Assert.False(viewModel.FavouriteAuthors[0].HasChanged);
            // Only the changed current-author row sends calls, in this order; the empty authKey
            // parameter is stripped before comparing.
            Assert.Equal(new[] { "GetSetCurrentAuthorId?authorId=9", "SetFavouriteAuthorACompany?authorId=9&aCompanyId=3",
                "SetFavouriteAuthorOfficeLocation?authorId=9&locationId=5", "SetFavouriteAuthorLanguage?authorId=9&languageId=3084" },
                server.Queries.Skip(before).Select(q => q.Replace("authKey=&", "")));
        }
    }
}
