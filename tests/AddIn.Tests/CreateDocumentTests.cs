using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using SoldeTo;
using SoldeTo.Common;
using SoldeTo.Common.OfflineMode;
using SoldeTo.Util;
using SoldeTo.VSTOAuthor;
using Xunit;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace AddIn.Tests
{
    /// <summary>
    /// The Create, document assembly and users groups, from behind the licence gate. Their panes
    /// and windows are WPF, which cannot open here: a new document's command runs up to its pane,
    /// and for the windows the test does what the window's OK does.
    /// </summary>
    [Collection("WebApi")]
    public class CreateDocumentTests : RibbonTest
    {
        /// <summary>
        /// The wrapped success body that SetFavouriteAuthorACompany answers with.
        /// </summary>
        private const string Ok = "{\"StatusCode\":200,\"Data\":true}";
        /// <summary>
        /// Both start at 1. The answers below update them, so a call that sets author 2 at company
        /// 2 makes GetFavouriteAuthors report author 2 at company 2 afterwards.
        /// </summary>
        private int authorId = 1, companyId = 1;

        public CreateDocumentTests(WebApiServer server) : base(server)
        {
            // A query carrying authorId= sets the current author, and any other query only reads
            // it. Both answer the id as bare text: "?authorId=2" stores 2 and answers "2".
            server.Answers["GetSetCurrentAuthorId"] = q => { if (q.Contains("authorId=")) authorId = Param(q, "authorId"); return (200, authorId.ToString()); };
            server.Answers["SetFavouriteAuthorACompany"] = q => { companyId = Param(q, "aCompanyId"); return (200, Ok); };
            // Author 1 is always at company 1, and author 2 is at whatever companyId holds.
            server.Answers["GetFavouriteAuthors"] = q => (200, $"[{{\"Id\":1,\"CurrentACompanyId\":1}},{{\"Id\":2,\"CurrentACompanyId\":{companyId}}}]");
            // Company 2 is checked first, so even a type=0 query for company 2 gets template 21.
            // Any other type=0 query gets template 30, and every remaining query gets an empty
            // list.
            server.Answers["GetTemplates"] = q => (200, q.Contains("aCompanyId=2") ? "[{\"Id\":21,\"Name\":\"Letter\"}]" : q.Contains("type=0") ? "[{\"Id\":30,\"Name\":\"Blank\"}]" : "[]");
            // The answer is a JSON string holding a one-paragraph document whose text reads
            // "Template " plus the requested id. templateId=21 gives "Template 21", so a test can
            // tell from the text which template was used.
            server.Answers["ConvertTOOOXMLAndDownloadTemplate"] = q => (200, "\"<w:document xmlns:w='http://schemas.openxmlformats.org/wordprocessingml/2006/main'><w:body><w:p><w:r><w:t>Template " + Param(q, "templateId") + "</w:t></w:r></w:p></w:body></w:document>\"");
            server.Answers["DownloadTemplate"] = q => (200, "dotx");
            // These clears make the add-in fetch the current author and templates from the server
            // afresh, not from values an earlier test left behind.
            OfflineModeManager.ClearCache("");
            OfflineModeManager.ClearCache("CurrentAuthor");
            CurrentAuthorSettings.current = null;
        }

        public override void Dispose()
        {
            // Each of these methods was scripted in the constructor or overridden by a test.
            // Removing them keeps them from answering for other test classes that share the
            // server.
            foreach (string method in new[] { "GetSetCurrentAuthorId", "SetFavouriteAuthorACompany", "GetFavouriteAuthors", "GetTemplates", "ConvertTOOOXMLAndDownloadTemplate", "DownloadTemplate" })
                server.Answers.TryRemove(method, out _);
            CurrentAuthorSettings.current = null;
            base.Dispose();
        }

        /// <summary>
        /// Splits the query on '?' and '&amp;', takes the first part that starts with the name and
        /// '=', and parses the rest as an int. For "GetTemplates?aCompanyId=2&amp;type=1" and
        /// "aCompanyId" it gives 2. A missing parameter throws from First, and a non-number throws
        /// from int.Parse.
        /// </summary>
        private static int Param(string query, string name) => int.Parse(query.Split('?', '&').First(p => p.StartsWith(name + "=")).Substring(name.Length + 1));

        [Fact]
        public void The_author_chosen_in_the_users_window_gives_the_next_letter_the_template_of_the_authors_company()
        {
            // As the users window's OK does (SaveFavouriteAuthors) for author 2 at company 2.
            AdminPanelWebApi.GetSetCurrentAuthorId(2);
            AdminPanelWebApi.SetFavouriteAuthorACompany(2, 2);
            // These API calls changed only the server's state, so the cached author is dropped
            // again for the command to see author 2 at company 2.
            OfflineModeManager.ClearCache("CurrentAuthor");
            CurrentAuthorSettings.current = null;

            UpToWindow(() => Ribbon.NewDocumentFromTemplate(TemplateType.Letter));

            Document letter = word.ActiveDocument;
            // The test's own document plus the new letter.
            Assert.Equal(2, word.Documents.Count);
            Assert.Equal("Template 21\r", letter.Content.Text);
            Assert.Equal(((int)TemplateType.Letter).ToString(), DocumentPropertyUtil.ReadProperty("LX-TEMPLATE-TYPE", letter));
        }

        [Fact]
        public void A_blank_document_comes_from_the_firms_blank_template_and_a_type_without_template_adds_none()
        {
            UpToWindow(() => Ribbon.NewDocumentFromTemplate(TemplateType.BlankDocument));
            // Author 1's memo query has neither aCompanyId=2 nor type=0, so the server answers an
            // empty list and no document is added. The count therefore stays at 2.
            Ribbon.NewDocumentFromTemplate(TemplateType.Memo);

            Assert.Equal(2, word.Documents.Count);
            Assert.Equal("Template 30\r", word.ActiveDocument.Content.Text);
        }

        [Fact]
        public void A_design_named_as_a_firm_letter_asks_to_overwrite_it_and_without_a_sign_in_is_not_uploaded()
        {
            // Only a letter query (type=1) without a company parameter finds Engagement.dotx, so
            // the memo check at the next line finds nothing.
            server.Answers["GetTemplates"] = q => (200, q.Contains("type=1") && !q.Contains("aCompanyId") ? "[{\"Id\":8,\"Name\":\"Engagement.dotx\"}]" : "[]");
            server.Answers["UploadTemplate"] = q => (200, "{\"StatusCode\":200,\"Data\":9}");
            // Cleared so that the check at the end sees only this test's upload calls.
            server.Hits.TryRemove("UploadTemplate", out _);
            word.ActiveDocument.Content.Text = "Dear client";

            // As the designer's Save does for the name "Engagement" as a letter (then as a memo),
            // the user agreeing to overwrite, in language 3084; no user is signed in (no auth key).
            TemplateExistence asLetter = BaseUtils.CheckIfTemplateAlreadyExists("Engagement", TemplateType.Letter);
            TemplateExistence asMemo = BaseUtils.CheckIfTemplateAlreadyExists("Engagement", TemplateType.Memo);
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string copy = DocumentUtil.SaveCopyAs(Path.Combine(folder, "Engagement.docx"));
            // Overwrite is requested only when the letter check found the template fully loaded.
            // The asserts expect no upload call without a sign-in and the copy's temporary folder
            // to be gone afterwards.
            bool uploaded = Utils.UploadTemplate(copy, TemplateType.Letter, asLetter == TemplateExistence.ExistsFullyLoaded, 3084);
            // UploadTemplate is not in Dispose's list, so it is removed here.
            server.Answers.TryRemove("UploadTemplate", out _);

            Assert.Equal((TemplateExistence.ExistsFullyLoaded, TemplateExistence.DoesNotExist), (asLetter, asMemo));
            Assert.False(uploaded);
            Assert.False(server.Hits.ContainsKey("UploadTemplate"));
            Assert.False(Directory.Exists(folder));
        }

        [Fact]
        public void Attaching_the_firms_letter_template_brings_its_styles_into_the_open_document_and_marks_it_a_letter()
        {
            var package = new MemoryStream();
            // The using block disposes the package so that its parts are written into the stream
            // before ToArray reads it.
            using (var template = WordprocessingDocument.Create(package, DocumentFormat.OpenXml.WordprocessingDocumentType.Template))
            {
                MainDocumentPart main = template.AddMainDocumentPart();
                main.Document = new W.Document(new W.Body());
                main.AddNewPart<StyleDefinitionsPart>().Styles = new W.Styles(new W.Style(new W.StyleName { Val = "Firm Heading" }) { Type = W.StyleValues.Paragraph, StyleId = "FirmHeading" });
            }
            server.Answers["GetTemplates"] = q => (200, "[{\"Id\":40,\"Name\":\"Letter.dotx\"}]");
            // The template's bytes are sent base64-encoded after a "base64:" prefix.
            server.Answers["DownloadTemplate"] = q => (200, "base64:" + Convert.ToBase64String(package.ToArray()));
            Document document = word.ActiveDocument;
            document.Content.Text = "Dear Sir";

            // As the attach window's OK does with Letter checked.
            Utils.AttachTemplate(TemplateType.Letter);

            Assert.Equal(1, word.Documents.Count);
            Assert.Equal("Dear Sir\r", document.Content.Text);
            Assert.Contains("Firm Heading", document.Styles.Cast<Style>().Select(s => s.NameLocal));
            // An empty attached template together with the added style shows that the styles were
            // copied in without the template being attached.
            Assert.Equal("", document.get_AttachedTemplate());
            Assert.Equal("1", DocumentPropertyUtil.ReadProperty("LX-TEMPLATE-TYPE", document));
        }

        [Fact]
        public void A_letter_created_from_the_selection_holds_the_selected_text_in_the_firms_letter_template()
        {
            server.Answers["GetTemplates"] = q => (200, "[{\"Id\":41,\"Name\":\"Letter.dotx\"}]");
            Document document = word.ActiveDocument;
            document.Content.Text = "Recitals\rThe buyer pays on closing.\rSchedule";
            document.Paragraphs[2].Range.Select();

            // As the window's OK does with Letter checked, formatting kept, not saved.
            Utils.CreateDocumentFromSelection(TemplateType.Letter, false, false);

            Assert.Equal(2, word.Documents.Count);
            // The selected paragraph comes first, followed by the body of template 41.
            Assert.Equal("The buyer pays on closing.\rTemplate 41\r", word.ActiveDocument.Content.Text);
        }

        [Fact]
        public void A_save_that_fails_leaves_no_temporary_command_bar_on_the_document()
        {
            Document document = word.ActiveDocument;
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            document.SaveAs(Path.Combine(folder, "Letter.docx"));
            // Deleting the folder after SaveAs makes the next save to that path fail.
            Directory.Delete(folder, true);

            SoldeTo.Common.General.DocumentUtils.DoSave(document);

            Assert.Equal(0, document.CommandBars.Count);
        }
    }
}
