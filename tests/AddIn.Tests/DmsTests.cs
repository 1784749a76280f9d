/*
 * Drives the add-in's document-management paths against a DmsPlugIn that files under the database
 * name LONDON. xUnit builds the class afresh for each test, so every test gets a new Word
 * application, a new add-in and an empty plug-in folder. The constructor must load the add-in,
 * force iManage and hook the plug-in into both connectors before any test body runs. Tests file
 * documents through Filed or dms.Save, then read profiles, doc IDs and answer files back through
 * DMSManager, DocManagementUtilities and the per-system tool classes.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Office.Interop.Word;
using Microsoft.Win32;
using Newtonsoft.Json;
using SoldeTo;
using SoldeTo.Common;
using SoldeTo.DocManagement;
using SoldeTo.TaskPaneControls.WordDa;
using SoldeTo.TaskPaneControls.WordDa.AnswersLoadSave;
using Xunit;

namespace AddIn.Tests
{
    /// <summary>
    /// The document-management jobs, on the plug-in stand-in (stubs/DmsPlugIn) keeping its documents in a
    /// folder of its own and hooked up to the connectors the add-in hands out at start-up.
    /// </summary>
    [Collection("WebApi")]
    public class DmsTests
    {
        private readonly Application word = new Application();
        private readonly ThisAddIn addIn;
        /// <summary>
        /// A Guid-named temporary folder keeps each test's filed documents apart. LONDON is the
        /// database name that profiles report back.
        /// </summary>
        private readonly DmsPlugIn.DmsPlugIn dms = new DmsPlugIn.DmsPlugIn(Path.Combine(Path.GetTempPath(), "dms-" + Guid.NewGuid().ToString("N")), "LONDON");

        public DmsTests()
        {
            addIn = ThisAddIn.Load(word);
            // This is set after Load, so it overrides whatever system Load chose from the company
            // settings.
            ThisAddIn.UsedDMS = DocumentManagementSystem.iManage;
            dms.Hookup(addIn.Connector, addIn.ConnectorV2);
        }

        /// <summary>
        /// Saves a new document holding the given text into the DMS as author JSM, client 1234,
        /// matter 1234.0007. It returns the document so its FullName can be looked up as a filed
        /// one.
        /// </summary>
        private Document Filed(string text, string description)
        {
            Document document = word.Documents.Add();
            document.Content.Text = text;
            dms.Save(document, "JSM", "1234", "1234.0007", description);
            return document;
        }

        [Fact]
        public void Profile_of_a_filed_document_is_read_from_the_plug_in()
        {
            Document filed = Filed("Lease", "Lease agreement");
            Document local = word.Documents.Add();

            DMSVariables profile = DMSManager.GetDMSVariables(filed.FullName);

            Assert.Equal(("1", "LONDON", "1234.0007", "Lease agreement"), (profile.DocumentVersion, profile.DatabaseName, profile.Matter, profile.DocumentDescription));
            Assert.True(DMSManager.IsThisDocumentFromDMS(filed.FullName));
            Assert.False(DMSManager.IsThisDocumentFromDMS(local.FullName));
        }

        [Fact]
        public void Doc_id_is_built_from_the_profile_of_the_opened_document_or_from_json()
        {
            Document first = Filed("Lease", "Lease agreement");
            // Saving the same document again files a second version, so the opened document's
            // profile carries version 2.
            string number = dms.Save(first, "JSM", "1234", "1234.0007", "Lease agreement").DocumentNumber;
            Document opened = dms.Open(word, number);
            var settings = new DocManagementSettings { DocumentDescription = false, ClientId = true, Matter = true };

            string fromProfile = DocManagementUtilities.GetDocumentID(opened, settings);
            string fromJson = DocManagementUtilities.GetDocumentID(opened, settings, jsonVariables: new DMSVariables { DocumentNumber = "77", DocumentVersion = "3", ClientId = "99", Matter = "1234.0007" });

            // Trace: the number, then version 2, then client 1234, then the matter. From the
            // profile the matter shows as 0007, but the JSON matter below stays whole as
            // 1234.0007. The description is off in both cases.
            Assert.Equal(number + "2" + "1234" + "0007", fromProfile);
            Assert.Equal("77" + "3" + "99" + "1234.0007", fromJson);
        }

        [Fact]
        public void Data_fill_answers_are_filed_in_the_dms_through_the_connector()
        {
            var answers = new DataFillAnswers();
            answers.Answers.Add(new DataFillAnswer { Key = "Tenant", Value = "Anna Smith" });
            answers.Answers.Add(new DataFillAnswer { Key = "Tenant", Value = "Carl Jones" });

            new IMangeLoadSave().SaveAnswers(answers);
            var filed = JsonConvert.DeserializeObject<DataFillAnswers>(File.ReadAllText(addIn.Connector.PlugInWrapper.LoadDataFile()));

            // Two answers share the key Tenant, and only the later one, Carl Jones, comes back
            // from the filed JSON.
            Assert.Equal(new[] { "Tenant=Carl Jones" }, filed.Answers.Select(a => a.Key + "=" + a.Value));
        }

        [Fact]
        public void Without_a_plug_in_or_with_bad_json_nothing_is_read_or_written()
        {
            Document filed = Filed("Memo", "Memo");
            // With both connectors unhooked, the save below reaches no plug-in. The plug-in then
            // holds no data file, and the profile queries answer null rather than false.
            addIn.ConnectorV2.HookupPlugIn(null);
            addIn.Connector.HookupPlugIn(null);
            new IMangeLoadSave().SaveAnswers(new DataFillAnswers());

            Assert.Null(DMSManager.GetDMSVariables(filed.FullName));
            Assert.Null(DMSManager.IsThisDocumentFromDMS(filed.FullName));
            Assert.Null(dms.LoadDataFile());
            // Blank input gives -1 and JSON cut off mid-object gives -2, so the two failures
            // return different codes.
            Assert.Equal(-1, addIn.DocManagementUtilities.AddDocumentID(" ", true));
            Assert.Equal(-2, addIn.DocManagementUtilities.AddDocumentID("{\"DocumentNumber\":", true));
        }

        [Fact]
        public void NetDocuments_and_eDocs_profiles_come_through_the_com_add_in_and_the_macros()
        {
            Document filed = Filed("Deed", "Deed of trust");

            // Before the macros are registered, the eDocs check answers null.
            Assert.Null(new OpenTextEDocsTools().IsThisDocumentFromDMS(filed.FullName));
            dms.RegisterComAddIn(word, "word lx nd integration");
            dms.RegisterMacros(word);

            Assert.Equal("Deed of trust", new NetDocumentsTools().GetDMSVariables(filed.FullName).DocumentDescription);
            Assert.True(new NetDocumentsTools().IsThisDocumentFromDMS(filed.FullName));
            Assert.Equal("LONDON", new OpenTextEDocsTools().GetDMSVariables(filed.FullName).DatabaseName);
            Assert.False(new OpenTextEDocsTools().IsThisDocumentFromDMS(word.Documents.Add().FullName));
        }

        [Fact]
        public void NetDocuments_not_registered_in_Word_gives_no_answer()
        {
            string filed = Filed("Deed", "Deed of trust").FullName;
            // Removes the COM add-in's registration for the current user. Passing false stops this
            // from throwing when the key is absent, and the fresh Load then starts without the
            // add-in.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Microsoft\Office\Word\Addins\word lx nd integration", false);
            ThisAddIn.Load(new Application());

            Assert.Null(new NetDocumentsTools().GetDMSVariables(filed));
            Assert.Null(new NetDocumentsTools().IsThisDocumentFromDMS(filed));
        }
    }
}
