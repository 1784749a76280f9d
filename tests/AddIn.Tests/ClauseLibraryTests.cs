/*
 * Builds new documents from the firm's templates against the shared WebApiServer, with canned
 * answers for the author, template-list and template-download calls. Each download returns a
 * serialized WordprocessingML body: the clause library Leases for template 40, otherwise whatever
 * letterTemplate holds when the request arrives. Two tests insert a clause reference as the
 * library window would and check that the clause text, its format and the question file land in
 * the document; a third fills a letter from pane answers. Dispose removes the answers and the
 * current author so later tests in the collection start clean.
 */
using System;
using System.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using SoldeTo;
using SoldeTo.Common;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.General;
using SoldeTo.Common.OfflineMode;
using SoldeTo.Util;
using SoldeTo.VSTOAuthor;
using SoldeTo.Windows.WordDa.Library;
using Xunit;

namespace AddIn.Tests
{
    /// <summary>
    /// New documents from the firm's templates with the clause library and the letter pane's fill,
    /// from behind the licence gate. The library window and the pane are WPF, which cannot open
    /// here: the test does what their OK does.
    /// </summary>
    [Collection("WebApi")]
    public class ClauseLibraryTests : RibbonTest
    {
        /// <summary>
        /// Opening of a WordprocessingML body in the main namespace; the download answer appends
        /// the matching closing tags.
        /// </summary>
        private const string W = "<w:document xmlns:w='http://schemas.openxmlformats.org/wordprocessingml/2006/main'><w:body>";
        /// <summary>
        /// Read by the download answer only when the request arrives, so a test must set it before
        /// creating the document; the empty default gives an empty body.
        /// </summary>
        private string letterTemplate = "";

        public ClauseLibraryTests(WebApiServer server) : base(server)
        {
            // Each answer maps the query string to a status code and a response body.
            server.Answers["GetSetCurrentAuthorId"] = q => (200, "1");
            server.Answers["GetFavouriteAuthors"] = q => (200, "[{\"Id\":1,\"CurrentACompanyId\":1}]");
            // A query with "type=1&" gets the single Letter template (id 21), one with "type=7"
            // gets the Leases library (id 40), and any other type gets an empty list.
            server.Answers["GetTemplates"] = q => (200, q.Contains("type=1&") ? "[{\"Id\":21,\"Name\":\"Letter\"}]" : q.Contains("type=7") ? "[{\"Id\":40,\"Name\":\"Leases\"}]" : "[]");
            // The XML is JSON-serialized as a string, so the body is a quoted JSON string rather
            // than raw XML.
            server.Answers["ConvertTOOOXMLAndDownloadTemplate"] = q => (200, Newtonsoft.Json.JsonConvert.SerializeObject(W + (q.Contains("templateId=40") ? Library : letterTemplate) + "</w:body></w:document>"));
            server.Answers["DownloadTemplate"] = q => (200, "dotx");
            // Offline caches and the cached current author are wiped, so answers remembered by
            // earlier tests cannot replace these ones.
            OfflineModeManager.ClearCache("");
            OfflineModeManager.ClearCache("CurrentAuthor");
            CurrentAuthorSettings.current = null;
        }

        public override void Dispose()
        {
            // The server is shared across the collection, so each answer is removed again;
            // TryRemove does nothing for a method already gone.
            foreach (string method in new[] { "GetSetCurrentAuthorId", "GetFavouriteAuthors", "GetTemplates", "ConvertTOOOXMLAndDownloadTemplate", "DownloadTemplate" })
                server.Answers.TryRemove(method, out _);
            CurrentAuthorSettings.current = null;
            base.Dispose();
        }

        /// <summary>The clause library "Leases": group Rent (Heading1) with the clauses Review and Deposit, and a question file.</summary>
        private const string Library =
            "<w:sdt><w:sdtPr><w:alias w:val='Group:Rent'/><w:tag w:val='LX-WORDDA-CITATION'/></w:sdtPr><w:sdtContent><w:p><w:pPr><w:pStyle w:val='Heading1'/></w:pPr><w:r><w:t>Rent</w:t></w:r></w:p></w:sdtContent></w:sdt>"
            + "<w:sdt><w:sdtPr><w:alias w:val='Citation:Review'/><w:tag w:val='LX-WORDDA-CITATION'/></w:sdtPr><w:sdtContent><w:p><w:r><w:t>The rent is reviewed every [Term] years.</w:t></w:r></w:p></w:sdtContent></w:sdt>"
            + "<w:sdt><w:sdtPr><w:alias w:val='Citation:Deposit'/><w:tag w:val='LX-WORDDA-CITATION'/></w:sdtPr><w:sdtContent><w:p><w:r><w:t>A deposit of two months is held.</w:t></w:r></w:p></w:sdtContent></w:sdt>"
            + "<property name='LX-WORDDA-QUESTIONFILE-SIZE'>1</property><property name='LX-WORDDA-QUESTIONFILE0'>{\"Term\":{\"Question\":\"Years between reviews?\"}}</property>";

        /// <summary>
        /// Wraps text in a run-level content control whose alias is the given title; a null tag
        /// interpolates as an empty attribute value.
        /// </summary>
        private static string Sdt(string title, string text, string tag = "LX-TEMPLATE") =>
            $"<w:sdt><w:sdtPr><w:alias w:val='{title}'/><w:tag w:val='{tag}'/></w:sdtPr><w:sdtContent><w:r><w:t>{text}</w:t></w:r></w:sdtContent></w:sdt>";

        [Fact]
        public void A_fixed_clause_chosen_in_the_library_fills_the_new_letter_from_the_template_that_names_it()
        {
            // As the library window's Insert does for the clause Review of the group Rent of the first library.
            ClauseLibrary leases = WordDaLibrary.FetchClauseLibraries().First();
            // The path names group Rent and clause Review. The reference control goes into the
            // active document, where the next line reads its title.
            WordDaLibrary.InsertClauseReference(leases, "FCGroup~RentFCClause~Review", "Review", true, false);
            string reference = word.ActiveDocument.ContentControls[1].Title;
            // The letter template carries a control titled with that reference, and creating the
            // letter is expected to replace it with the clause text.
            letterTemplate = "<w:p><w:r><w:t>Terms: </w:t></w:r>" + Sdt(reference, "Review", null) + "</w:p>";

            UpToWindow(() => Ribbon.NewDocumentFromTemplate(TemplateType.Letter));

            // The reference title puts the library name in front of the path and an unformatted
            // flag of 0 at the end.
            Assert.Equal("FCLibrary~LeasesFCGroup~RentFCClause~ReviewFCUnformatted~0", reference);
            Assert.Equal("Terms: The rent is reviewed every [Term] years.\r", word.ActiveDocument.Content.Text);
            // The library's question file travels into the new letter's document properties along
            // with the clause.
            Assert.Contains("Years between reviews?", DocumentPropertyUtil.ReadLongProperty("LX-WORDDA-QUESTIONFILE"));
        }

        [Fact]
        public void A_clause_picked_for_a_clause_group_unformatted_takes_the_format_of_the_text_before_it()
        {
            Document document = word.ActiveDocument;
            document.Content.Text = "Terms: ";
            // -1 is Word's true for font properties, so only "Terms: " is bold; the cursor is then
            // collapsed right after it.
            document.Range(0, 7).Font.Bold = -1;
            document.Range(7, 7).Select();
            // As the library window's Insert does for the group Rent; then, as a new document's
            // fill does, the clause Deposit picked in the insertion window with Unformatted checked.
            ClauseLibrary leases = WordDaLibrary.FetchClauseLibraries().First();
            WordDaLibrary.InsertClauseReference(leases, "FCGroup~Rent", "Rent", false, null);
            var library = new ClauseLibraryHelper(WordDaLibrary.FetchClauseLibraryAsXml(leases.Id));
            ContentControl reference = document.ContentControls[1];
            // Made plain so that the final assertion can only pass if inserting the clause copies
            // the bold from the text before it.
            reference.Range.Font.Bold = 0;
            // Clauses[1] of the first group is Deposit (Review is at 0), and the last argument
            // asks for unformatted insertion.
            new FixedClauseGroupHelper().InsertClause(reference, library, library.GetAllClauseGroups()[0].Clauses[1], true);

            // The group reference keeps its title after a clause fills it.
            Assert.Equal("FCLibrary~LeasesFCGroup~Rent", reference.Title);
            Assert.Equal("Terms: A deposit of two months is held.\r", document.Content.Text);
            Assert.Equal(-1, reference.Range.Font.Bold);
        }

        [Fact]
        public void The_letter_panes_answers_fill_the_new_letter_and_its_recipients_stand_one_under_the_other()
        {
            // Four paragraphs hold the Date, Recipient(s), Re Line and Closing controls, with the
            // third placed after a plain "Re: ".
            letterTemplate = "<w:p>" + Sdt("Date", "Date") + "</w:p><w:p>" + Sdt("Recipient(s)", "Recipients") + "</w:p><w:p><w:r><w:t>Re: </w:t></w:r>" + Sdt("Re Line", "Re") + "</w:p><w:p>" + Sdt("Closing", "Closing") + "</w:p>";
            UpToWindow(() => Ribbon.NewDocumentFromTemplate(TemplateType.Letter));
            Document letter = word.ActiveDocument;
            // \v is Word's manual line break: one keeps a recipient's lines together, and two in a
            // row separate recipients, which gives two recipients here.
            var pane = new PaneDTO { Date = new DateTime(2026, 5, 6), DateFormat = "MMMM d, yyyy", CultureId = "en-US", Recipients = "Anna Smith\vAcme Ltd\v\vBen Ode", ReLine = "Lease renewal", Closing = "Yours truly" };

            // As the letter pane's OK does with the firm's default layout settings.
            PaneUtils.InsertGeneralTemplateDTO(letter, pane, TemplateType.Letters, new PaneSettings { HorizontalRecipientsColumnCount = 3, MinRecipientCountForHorizontal = 3 });
            // Runs the closing prompt over the closings that the fill just recorded.
            Utils.AddPromptInClosing(PaneUtils.ClosingsFound, pane, null);

            // Two recipients is below the minimum of three for the horizontal layout, so each
            // recipient stands in its own paragraph and no table is made.
            Assert.Equal("May 6, 2026\rAnna Smith\vAcme Ltd\rBen Ode\rRe: Lease renewal\rYours truly\r", letter.Content.Text);
            Assert.Equal(0, letter.Tables.Count);
        }
    }
}
