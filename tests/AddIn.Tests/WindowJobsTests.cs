/*
 * Exercises the work behind several add-in windows directly against live Word documents. It covers
 * run-in headings feeding a fields-based table of contents, restoring print settings from company
 * defaults, filling exhibit template controls from saved answers, and switching off a letterhead.
 * Each Word-based test builds its document through NewDocument, which also hands the add-in that
 * same Word application so code reaching through the add-in works on it.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Word;
using SoldeTo;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.General;
using SoldeTo.Letterhead;
using SoldeTo.Util;
using SoldeTo.Windows.RunInHeading;
using Xunit;

namespace AddIn.Tests
{
    /// <summary>The jobs of the windows, run through the logic they call (WPF cannot show here).</summary>
    [Collection("WebApi")]
    public class WindowJobsTests
    {
        /// <summary>
        /// Starts a new Word application per call; setting ThisAddIn.Instance ties the add-in's
        /// static instance to that application before any code under test reaches it.
        /// </summary>
        private static Document NewDocument(string text)
        {
            var document = new Application().Documents.Add();
            ThisAddIn.Instance = new ThisAddIn { Application = document.Application };
            document.Content.Text = text;
            return document;
        }

        [Fact]
        public void Run_in_headings_go_into_the_table_of_contents_with_their_current_numbers()
        {
            Document doc = NewDocument("Scope. The deal covers the land.\rPrice. It is paid at closing.");
            ListTemplate list = doc.ListTemplates.Add(true, "Clauses");
            // Linking the list's first level to the Clause style numbers every paragraph given
            // that style.
            list.ListLevels[1].LinkedStyle = doc.Styles.Add("Clause").NameLocal;
            foreach (Paragraph paragraph in doc.Paragraphs) paragraph.set_Style((object)"Clause");
            var definition = new TCFieldRunInHeadingDefinition { EndsWith = ". ", OutlineLevel = 1, Font = "Arial", Size = 12, Bold = true };
            // EndsWith ". " marks where each paragraph's run-in heading stops, so "Scope" and
            // "Price" become the headings.
            foreach (Paragraph paragraph in doc.Paragraphs) definition.ApplyRunInHeading(paragraph);
            // End - 1 is just before the first paragraph's mark, so the inserted "\r" opens a new
            // Clause paragraph there; it takes number 2 and pushes Price to 3, while carrying no
            // heading of its own.
            int endOfFirst = doc.Paragraphs[1].Range.End - 1;
            doc.Range(endOfFirst, endOfFirst).InsertBefore("\rParties are named above.");

            // As the TOC window's Update does before the table is rebuilt.
            Utils.ReplaceTcFieldsInDocument(doc);
            // With heading styles off and fields on, the table lists only TC field entries.
            var toc = doc.TablesOfContents.Add(doc.Range(0, 0), UseHeadingStyles: false, UseFields: true);

            // The entries must show the numbers after the insertion, 1 and 3, which is what the
            // replace step before the rebuild is checked for.
            Assert.Equal("1.\tScope\t1\r3.\tPrice\t1\r", toc.Range.Text);
            // The table's own two paragraphs come first, then Scope, Parties and Price, so Count +
            // 3 is the Price paragraph; Word reports true as -1, so its heading word is still
            // bold.
            Assert.Equal(-1, doc.Paragraphs[toc.Range.Paragraphs.Count + 3].Range.Words[1].Font.Bold);
        }

        [Fact]
        public void Restore_to_company_defaults_takes_the_companys_settings_again()
        {
            var company = new MultiPrintSettings();
            company.PrinterBinSettings.Add(new PrinterGeneralSetting { Name = "Floor 2", PlainPaperBin = "Tray 1", Letterhead1Bin = "Tray 2" });
            var mine = new ComposedMultiPrintSettings { CompanyMultiPrintSettings = company };
            mine.RestoreToCompanyDefault();
            // Edits only the entry in the list held by mine.
            mine.PrinterBinSettings.Single().Letterhead1Bin = "Tray 3";

            // The test passes only if the edit above did not reach the company's entry, so this
            // restore brings back Tray 2.
            mine.RestoreToCompanyDefault();

            Assert.Equal("Tray 2", mine.PrinterBinSettings.Single().Letterhead1Bin);
        }
    
        [Fact]
        public void An_exhibit_template_takes_the_saved_answers_into_its_own_section_only()
        {
            Document doc = NewDocument("Body");
            ContentControl bodyFile = doc.Range(0, 4).ContentControls.Add(WdContentControlType.wdContentControlRichText);
            bodyFile.Tag = "LX-TEMPLATE";
            bodyFile.Title = "File Number";
            // Adds two paragraphs, "File" and "Re", which become paragraphs 2 and 3 for the next
            // two controls.
            doc.Content.InsertAfter("\rFile\rRe");
            ContentControl exhibitFile = doc.Paragraphs[2].Range.ContentControls.Add(WdContentControlType.wdContentControlRichText);
            exhibitFile.Tag = "LX-TEMPLATE";
            exhibitFile.Title = "Our File Number";
            ContentControl reLine = doc.Paragraphs[3].Range.ContentControls.Add(WdContentControlType.wdContentControlRichText);
            reLine.Tag = "LX-TEMPLATE";
            reLine.Title = "Re Line";

            // As the addenda window does with the answers loaded for a new exhibit.
            PaneUtils.UsedContentControls = new List<object> { exhibitFile, reLine };
            // Only the controls in UsedContentControls are filled, so the body's control, though
            // tagged the same way, keeps "Body".
            PaneUtils.InsertGeneralTemplateDTO(doc, new PaneDTO { FileNumber = "2024-117", ReLine = "Sale of 12 Main St." }, null, null);
            // Clearing the static list afterwards keeps the restriction from carrying into other
            // code.
            PaneUtils.UsedContentControls = null;

            Assert.Equal(new[] { "Body", "2024-117", "Sale of 12 Main St." }, new[] { bodyFile, exhibitFile, reLine }.Select(c => c.Range.Text));
        }
    
        [Fact]
        public void Toggling_the_letterhead_takes_out_an_earlier_versions_letterhead_and_its_paper_type()
        {
            Document doc = NewDocument("Dear Sir");
            HeaderFooter header = doc.Sections[1].Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary];
            header.Range.Text = "Smith & Co LLP\rBarristers";
            // The bookmark covers only the header's first paragraph, the part the toggle must
            // remove.
            doc.Bookmarks.Add("LXLetterhead1", header.Range.Paragraphs[1].Range);
            Utils.SetDocumentVariable(doc, "PreOverlayPaperType", "plain");
            Utils.SetDocumentVariable(doc, "PaperType", "letterhead");
            // Records the letterhead as currently on, so the toggle turns it off.
            LetterheadToggler.SetLetterheadProperty(true);

            new LetterheadToggler().ToggleLetterhead();

            // Only the bookmarked paragraph is gone; the second header line stays.
            Assert.Equal("Barristers\r", header.Range.Text);
            // PaperType returns to the value saved in PreOverlayPaperType.
            Assert.Equal("plain", Utils.GetDocumentVariable(doc, "PaperType"));
            Assert.Equal("false", DocumentPropertyUtil.ReadProperty("LX-LETTERHEAD-ON"));
        }
    }
}
