/*
 * Tests keep-together, quote conversion and letterhead insertion, running each command as its WPF
 * window's button or OK would. The letterhead tests script the author, favourites, template-list
 * and template-download answers named in Methods. Dispose removes those answers from the shared
 * server and resets the cached current author. The failing-insertion test scripts only the
 * download answer, so the other answers and caches it uses are whatever the server holds.
 */
using System;
using System.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using SoldeTo;
using SoldeTo.Common.OfflineMode;
using SoldeTo.Letterhead;
using SoldeTo.Util;
using SoldeTo.VSTOAuthor;
using Xunit;

namespace AddIn.Tests
{
    /// <summary>
    /// Keep together, quotation marks and the letterhead, from behind the licence gate. Their windows
    /// are WPF, which cannot open here: the letterhead toggle runs up to its window, and the test
    /// then does what the window's OK does.
    /// </summary>
    [Collection("WebApi")]
    public class KeepTogetherAndLetterheadTests : RibbonTest
    {
        private static readonly string[] Methods = { "GetSetCurrentAuthorId", "GetFavouriteAuthors", "GetTemplates", "ConvertTOOOXMLAndDownloadTemplate" };

        public KeepTogetherAndLetterheadTests(WebApiServer server) : base(server)
        {
        }

        public override void Dispose()
        {
            foreach (string method in Methods)
                server.Answers.TryRemove(method, out _);
            CurrentAuthorSettings.current = null;
            base.Dispose();
        }

        [Fact]
        public void Keep_together_sets_both_flags_on_the_selected_paragraphs_only()
        {
            document.Content.Text = "Heading\rFirst clause\rSecond clause";
            // "Heading\r" covers positions 0 to 8, so a range from 2 to 12 touches the first two
            // paragraphs only.
            document.Range(2, 12).Select();

            // As the window's Both button does.
            Utils.SetKeepTogether(true, true);

            // Both flags of each paragraph in turn. Word's -1 means true, so the first two
            // paragraphs are set and the third stays 0.
            Assert.Equal(new[] { -1, -1, -1, -1, 0, 0 }, document.Paragraphs.Cast<Paragraph>().SelectMany(p => new[] { p.Format.KeepTogether, p.Format.KeepWithNext }));
        }

        [Fact]
        public void Quotation_marks_turns_curly_quotes_straight()
        {
            document.Content.Text = "The “Buyer” and the ‘Seller’";

            // As the window's OK does with smart to straight checked.
            Utils.ConvertQuotationMarks(true, false, false, false, false);

            Assert.Equal("The \"Buyer\" and the 'Seller'\r", document.Content.Text);
        }

        [Fact]
        public void Letterhead_of_the_authors_firm_goes_into_the_first_page_and_following_headers()
        {
            document.Content.Text = "Dear Sir";
            server.Answers["GetSetCurrentAuthorId"] = q => (200, "3");
            // Author 3 is at company 4, so the template queries carry aCompanyId=4.
            server.Answers["GetFavouriteAuthors"] = q => (200, "[{\"Id\":3,\"CurrentACompanyId\":4}]");
            string asked = "";
            // Records each template query from its '?' onward, followed by a space, and answers an
            // empty list. The asserts below check what was asked.
            server.Answers["GetTemplates"] = q => { asked += q.Substring(q.IndexOf('?')) + " "; return (200, "[]"); };
            // Template 41 gives "Smith and Co LLP", and any other id gives "Smith and Co".
            server.Answers["ConvertTOOOXMLAndDownloadTemplate"] = q => (200, "\"<w:document xmlns:w='http://schemas.openxmlformats.org/wordprocessingml/2006/main'><w:body><w:p><w:r><w:t>"
                + (q.Contains("templateId=41") ? "Smith and Co LLP" : "Smith and Co") + "</w:t></w:r></w:p></w:body></w:document>\"");
            OfflineModeManager.ClearCache("");
            OfflineModeManager.ClearCache("CurrentAuthor");
            CurrentAuthorSettings.current = null;

            UpToWindow(() => new LetterheadToggler().ToggleLetterhead());
            // As the letterhead window's OK does with the firm's one design on each list.
            new LetterheadToggler().InsertLetterhead(true, 41, 42, true, true);

            // The trailing space marks the end of the recorded query, so letterheadType=1 cannot
            // pass as the start of a longer value.
            Assert.Contains("type=8&aCompanyId=4&languageId=1033&letterheadType=1 ", asked);
            Assert.Contains("letterheadType=2 ", asked);
            Section section = document.Sections[1];
            Assert.Equal(new[] { "Smith and Co LLP\r", "Smith and Co\r" }, new[] { WdHeaderFooterIndex.wdHeaderFooterFirstPage, WdHeaderFooterIndex.wdHeaderFooterPrimary }.Select(h => section.Headers[h].Range.Text));
            Assert.Equal(-1, section.PageSetup.DifferentFirstPageHeaderFooter);
            Assert.Equal("letterhead", Utils.GetDocumentVariable(document, "PaperType"));
            Assert.Equal(LetterheadToggler.TRUE, DocumentPropertyUtil.ReadProperty("LX-LETTERHEAD-ON"));
        }

        [Fact]
        public void Letterhead_whose_insertion_fails_is_not_marked_as_on()
        {
            document.Content.Text = "Dear Sir";
            // The answer's document stops after the opening body tag, so its XML is malformed and
            // cannot be inserted.
            server.Answers["ConvertTOOOXMLAndDownloadTemplate"] = q => (200, "\"<w:document xmlns:w='http://schemas.openxmlformats.org/wordprocessingml/2006/main'><w:body>\"");
            OfflineModeManager.ClearCache("");

            // As the letterhead window's OK does, with a design whose XML cannot be inserted.
            new LetterheadToggler().InsertLetterhead(true, 43, 0, true, false);

            Assert.NotEqual("letterhead", Utils.GetDocumentVariable(document, "PaperType"));
            Assert.NotEqual(LetterheadToggler.TRUE, DocumentPropertyUtil.ReadProperty("LX-LETTERHEAD-ON"));
        }
    }
}
