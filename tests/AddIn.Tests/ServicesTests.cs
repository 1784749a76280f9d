using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using GraphApi;
using Microsoft.Office.Interop.Word;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SoldeTo;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.OfflineMode;
using SoldeTo.DataSource;
using SoldeTo.Util;
using SoldeTo.Common.Models;
using SoldeTo.Contacts;
using SoldeTo.DiaryDate;
using SoldeTo.GraphAPI;
using Xunit;

namespace AddIn.Tests
{
    /// <summary>
    /// The add-in's outside services: the matter database on the MariaDB of 127.0.0.1 (database
    /// mattermaster, user soldeto), laid out by 002_SoldeTo/DataSource/schema.sql.
    /// </summary>
    [Collection("WebApi")]
    public class ServicesTests
    {
        /// <summary>
        /// The connector under test and the seeding and direct updates all use this string, so
        /// every side works on the same database.
        /// </summary>
        private const string ConnectionString = "server=127.0.0.1;port=3306;database=mattermaster;uid=soldeto;pwd=soldeto";
        private readonly WebApiServer server;

        /// <summary>
        /// The search Jones finding matter 101 shows that ##FILTER## takes the search text, while
        /// ##MATTERID## takes the matter's key. In the second group, the party number filter drops
        /// the third entity linked to matter 101, and the order by puts party 1 before party 2,
        /// which sets the order of Tos checked below.
        /// </summary>
        private static readonly DataSourceMappingDTO Mapping = new DataSourceMappingDTO
        {
            MatterListSql = "select MM_Key, MM_ClientMatterCode, MM_MatterName from MatterMaster where MM_MatterName like concat('%', ##FILTER##, '%')",
            MatterIdColumn = "MM_Key",
            MatterCodeColumn = "MM_ClientMatterCode",
            MatterNameColumn = "MM_MatterName",
            Groups = new List<DataSourceMappingGroupDTO>
            {
                new DataSourceMappingGroupDTO { Sql = "select MM_ClientMatterCode, MM_MatterReLine from MatterMaster where MM_Key = ##MATTERID##",
                    FieldColumns = new Dictionary<string, string> { ["FileNumber"] = "MM_ClientMatterCode", ["ReLine"] = "MM_MatterReLine" } },
                new DataSourceMappingGroupDTO { Type = "MultiValues",
                    Sql = "select EN_Name_First, EN_Name_Last, EN_Company_Name from EntityXref join Entities on EN_Key = EX_EN_Key where EX_MM_Key = ##MATTERID## and EX_PartyNo is not null order by EX_PartyNo",
                    FieldColumns = new Dictionary<string, string> { ["FirstName"] = "EN_Name_First", ["LastName"] = "EN_Name_Last", ["CompanyName"] = "EN_Company_Name" } },
            }
        };

        public ServicesTests(WebApiServer server)
        {
            this.server = server;
            // This static state outlives a test, so offline answers or cached company settings
            // from an earlier test would otherwise answer in place of the server.
            OfflineModeManager.IsOffline = null;
            OfflineModeManager.Responses.Clear();
            WebApiServer.ForgetCompanySettings();
            // Seeding runs for every test because one test renames matter 101.
            SeedMatters();
        }

        private static void SeedMatters()
        {
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Backend.sln"))) dir = Path.GetDirectoryName(dir);
            // AllowUserVariables lets the script use @ variables, which MySql.Data otherwise reads
            // as command parameters.
            using (var connection = new MySqlConnection(ConnectionString + ";AllowUserVariables=true"))
            {
                connection.Open();
                // The deletes run after the schema script, so every test starts from the same
                // rows. Matter 102 has no re line and no parties.
                var sql = File.ReadAllText(Path.Combine(dir, "002_SoldeTo", "DataSource", "schema.sql")) +
                    "delete from MatterMaster; delete from Entities; delete from EntityXref;" +
                    "insert into MatterMaster (MM_Key, MM_ClientMatterCode, MM_MatterName, MM_MatterReLine) values (101, '2024-101', 'Smith v. Jones', 'Smith v. Jones, contract claim'), (102, '2024-102', 'Estate of Brown', null);" +
                    "insert into Entities (EN_Key, EN_Name_First, EN_Name_Last, EN_Is_Company, EN_Company_Name) values (1, 'Anna', 'Smith', 0, null), (2, 'Carl', 'Jones', 0, 'Jones Ltd'), (3, 'Lena', 'Law', 0, 'Law LLP');" +
                    "insert into EntityXref (EX_MM_Key, EX_EN_Key, EX_PartyNo, EX_IsClient) values (101, 2, 2, 0), (101, 1, 1, 1), (101, 3, null, 0);";
                new MySqlCommand(sql, connection).ExecuteNonQuery();
            }
        }

        [Fact]
        public void Matter_is_found_and_its_parties_are_saved_into_the_document()
        {
            var settings = new { Sections = new[] { new { SectionName = "DataSource", KeyValues = new Dictionary<string, string>
                { ["Type"] = "MatterMasterSQL", ["ConnectionString"] = ConnectionString, ["Mapping"] = JsonConvert.SerializeObject(Mapping) } } } };
            // The DataSource section gives the connector type, the connection string and the
            // mapping as JSON, as the firm's settings would.
            server.Answers["GetCompanySettings"] = q => (200, JsonConvert.SerializeObject(new { StatusCode = 200, Data = settings }));
            var document = new Application().Documents.Add();
            ThisAddIn.Instance = new ThisAddIn { Application = document.Application };

            // The like filter on Jones matches only matter 101's name, and Single fails on any
            // other count.
            var matter = DataSourceManager.LoadMatters("Jones").Single();
            DataSourceManager.LoadedMatter = matter;
            // Fills a new pane from the loaded matter's answers and saves it in the document, from
            // where LoadAnswers reads it back.
            var pane = TaskPaneUtil.GetNewPaneDTO(TaskPaneUtil.GetDataSourceAnsweresDTO(new PaneDTO()));
            TaskPaneUtil.SaveAnswers(pane);

            var saved = TaskPaneUtil.LoadAnswers(null, document);
            Assert.Equal(("101", "2024-101"), (matter.Id, matter.Code));
            Assert.Equal("Smith v. Jones, contract claim", saved.ReLine);
            // Blank parts are trimmed, so a party with no company gives only a first and last
            // name.
            Assert.Equal(new[] { "Anna Smith", "Carl Jones Jones Ltd" }, saved.Tos.Select(t => $"{t.FirstName} {t.LastName} {t.CompanyName}".Trim()));
        }

        [Fact]
        public void Entity_query_for_a_matter_joins_and_binds_its_parameters()
        {
            var connector = new MySQLConnector(ConnectionString, Mapping);
            // Binds @last to Law through the parameters, so of the three entities linked to matter
            // 101 only that one is left out. The rows come in no set order, hence both sides are
            // sorted.
            var parties = connector.GetData("EntityXref", "EX_MM_Key = 101 and EN_Name_Last <> @last", "EN_Name_Last, EX_PartyNo",
                "Entities", "EN_Key = EX_EN_Key", parameters: new Dictionary<string, string> { ["last"] = "Law" });
            Assert.Equal(new[] { "Smith", "Jones" }.OrderBy(x => x), parties.Rows.Cast<System.Data.DataRow>().Select(r => (string)r[0]).OrderBy(x => x));

            // While caching is on, a repeated query gets its first result even after the row is
            // changed through another connection. StopCaching sends the next query to the database
            // again.
            connector.StartCaching();
            Assert.Equal("Smith v. Jones", connector.GetData("MatterMaster", "MM_Key = 101", "MM_MatterName").Rows[0][0]);
            using (var connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                new MySqlCommand("update MatterMaster set MM_MatterName = 'Renamed' where MM_Key = 101", connection).ExecuteNonQuery();
            }
            Assert.Equal("Smith v. Jones", connector.GetData("MatterMaster", "MM_Key = 101", "MM_MatterName").Rows[0][0]);
            connector.StopCaching();
            Assert.Equal("Renamed", connector.GetData("MatterMaster", "MM_Key = 101", "MM_MatterName").Rows[0][0]);
        }

        [Fact]
        public void Matter_without_rows_gives_empty_results_and_keeps_the_pane()
        {
            IDataSource source = new MySQLConnector(ConnectionString, Mapping);
            // No matter name matches, which gives an empty list rather than the null returned when
            // the database is unreachable.
            Assert.Empty(source.LoadMatters("Nobody"));

            // Matter 102 has a file number, a null re line and no parties, so its file number
            // overwrites the typed one while ReLine stays null and Tos stays empty.
            var values = source.GetValues(new Matter { Id = "102" }, new PaneDTO { FileNumber = "typed" });
            Assert.Null(values.PaneDTO.ReLine);
            Assert.Equal("2024-102", values.PaneDTO.FileNumber);
            Assert.Empty(values.PaneDTO.Tos);
        }

        [Fact]
        public void Database_down_gives_no_matters_and_no_data()
        {
            // Points at port 1 with a two-second connection timeout, so opening the connection
            // fails quickly.
            IDataSource source = new MySQLConnector("server=127.0.0.1;port=1;database=mattermaster;uid=soldeto;pwd=soldeto;Connection Timeout=2", Mapping);
            Assert.Null(source.LoadMatters("Jones"));
            Assert.Null(((MySQLConnector)source).GetData("MatterMaster", "MM_Key = 101", "MM_MatterName"));
            Assert.Equal("typed", source.GetValues(new Matter { Id = "101" }, new PaneDTO { FileNumber = "typed" }).PaneDTO.FileNumber);
        }

        private const string GraphUrl = "http://127.0.0.1:47651/v1.0/";

        /// <summary>The token a sign-in would have stored, valid for every permission the add-in asks.</summary>
        private static void SignedInWith(string token)
        {
            // A fresh temporary folder is used for each call, so tokens stored by an earlier test
            // are not found.
            GraphAPIAuthenticator.VELVIREN_FOLDER = Path.Combine(Path.GetTempPath(), "addin-graph-" + Guid.NewGuid()) + Path.DirectorySeparatorChar;
            new GraphAPIAuthenticator().StoreTokens(new Tokens
            {
                OAuthResponse = new OAuthResponse { access_token = token },
                Permissions = new List<string> { "offline_access", "contacts.read", "user.readbasic.all", "contacts.read.shared", "tasks.readwrite", "calendars.readwrite" },
                AccessTokenExpiration = DateTime.UtcNow.AddHours(1),
                RefreshTokenExpiration = DateTime.UtcNow.AddDays(14)
            });
        }

        private static JToken Graph(string path, object posted = null)
        {
            using (var client = new WebClient())
            {
                client.Headers["Authorization"] = "Bearer graph-token";
                client.Headers["Content-Type"] = "application/json";
                return JToken.Parse(posted == null ? client.DownloadString(GraphUrl + path) : client.UploadString(GraphUrl + path, JsonConvert.SerializeObject(posted)));
            }
        }

        [Fact]
        public void Graph_contacts_are_listed_for_the_picker()
        {
            using (new GraphApiServer(GraphUrl, "graph-token"))
            {
                SignedInWith("graph-token");
                Graph("me/contacts", new { givenName = "Anna", surname = "Smith", displayName = "Anna Smith", companyName = "Smith Ltd", jobTitle = "CEO", businessPhones = new[] { "555-0101" } });
                Graph("me/contacts", new { givenName = "Carl", surname = "Jones", displayName = "Carl Jones", companyName = "Jones Ltd" });
                // The folder's id comes from the reply to its creation and is needed to post the
                // third contact into it.
                var folder = (string)Graph("me/contactFolders", new { displayName = "Clients" })["id"];
                Graph("me/contactFolders/" + folder + "/contacts", new { givenName = "Ben", surname = "Smithers", displayName = "Ben Smithers" });

                var source = new GraphAPIContactSource();
                // Smith matches the first contact and the contact in the folder, whose surname
                // starts with it, but not the second.
                var found = source.GetContacts("Smith", CancellationToken.None);

                Assert.Equal(new[] { "Anna Smith", "Ben Smithers" }, found.Select(c => c.FullName).OrderBy(n => n));
                // StoreId is empty for the default contacts folder and holds the folder's path for
                // the other contact.
                Assert.Equal(new[] { "", "/contactfolders/" + folder }, found.OrderBy(c => c.FullName).Select(c => c.StoreId));
                // A search in last-name, first-name form finds the contact by both parts.
                Assert.Equal(new[] { "Carl Jones" }, source.GetContacts("Jones, Carl", CancellationToken.None).Select(c => c.FullName));
            }
        }

        [Fact]
        public void Graph_without_a_valid_token_or_service_lists_nothing_and_posts_nothing()
        {
            using (var graph = new GraphApiServer(GraphUrl, "graph-token"))
            {
                SignedInWith("expired-elsewhere");
                Assert.Empty(new GraphAPIContactSource().GetContacts("Smith", CancellationToken.None));
                new GraphAPIDiaryDateCreator().CreateTask(new PaneDTO { ReLine = "A" }, DateTime.Today);
                Assert.Empty(Graph("me/todo/lists/Tasks/tasks")["value"]);
            }
            SignedInWith("graph-token");
            Assert.Empty(new GraphAPIContactSource().GetContacts("Smith", CancellationToken.None));
        }
    }
}
