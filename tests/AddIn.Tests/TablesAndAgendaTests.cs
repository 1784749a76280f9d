using System;
using System.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using SoldeTo;
using SoldeTo.Util;
using SoldeTo.Windows;
using Xunit;

namespace AddIn.Tests
{
    /// <summary>
    /// Tables, sequential numbering, closing agenda and finalize, from behind the licence gate. Each
    /// command opens a WPF window, which cannot open here: the test does what the window's OK does.
    /// </summary>
    [Collection("WebApi")]
    public class TablesAndAgendaTests : RibbonTest
    {
        public TablesAndAgendaTests(WebApiServer server) : base(server)
        {
        }

        /// <summary>
        /// get_Style returns an object, and the cast to Style gives its local name.
        /// </summary>
        private static string StyleOf(Range range) => ((Style)range.get_Style()).NameLocal;

        [Fact]
        public void Insert_table_puts_a_table_with_a_repeating_heading_row_and_body_rows_in_the_firms_table_styles()
        {
            document.Content.Text = "Schedule";
            // Offset 8 is right after the eight letters of Schedule, before the paragraph mark.
            document.Range(8, 8).Select();

            // Rows and columns are passed as text, giving three rows of which the first is the
            // heading.
            new TableInsertion { HasHeadingRow = true, HeadingRowsRepeat = true, AddBorders = true, FormatNonHeadingRows = true }.InsertTable("3", "2");

            Table table = document.Tables[1];
            Assert.Equal((3, 2), (table.Rows.Count, table.Columns.Count));
            // These interop flags use -1 for true: the heading row repeats, and the body rows
            // checked below do not.
            Assert.Equal(("Table Heading", -1, WdParagraphAlignment.wdAlignParagraphLeft), (StyleOf(table.Rows[1].Range), table.Rows[1].HeadingFormat, table.Rows[1].Range.ParagraphFormat.Alignment));
            Assert.Equal(("Table Text", "Table Text", 0), (StyleOf(table.Rows[2].Range), StyleOf(table.Rows[3].Range), table.Rows[3].HeadingFormat));
            Assert.Equal((-1, "Table Normal", 100f), (table.Borders.Enable, ((Style)table.get_Style()).NameLocal, table.PreferredWidth));
            // The styles are made when the document has none: the heading is the text style in bold.
            Assert.Equal(("Arial", -1), (document.Styles["Table Text"].Font.Name, document.Styles["Table Heading"].Font.Bold));
        }

        [Fact]
        public void Sequential_numbering_inserts_a_bold_quoted_number_that_continues_the_sequence_of_its_heading()
        {
            document.Content.Text = "See ";
            // Offset 4 is after the word See and its space.
            document.Range(4, 4).Select();
            SequentialNumbering.InsertSequentialNumber(document, "Exhibit", "Exhibit", SequentialNumberFormat.RomanUpper, false, false, false, false, false);
            word.Selection.TypeText(" and ");

            // As the dialog's OK does for the next number of the heading, in quotes and bold.
            SequentialNumbering.InsertSequentialNumber(document, "Exhibit", "Exhibit", SequentialNumberFormat.RomanUpper, true, false, true, false, false);
            // Updating the fields numbers both references, and a non-breaking space joins each
            // label to its number.
            SequentialNumbering.UpdateAllSeqFields(document);

            Assert.Equal("See Exhibit\u00A0I and Exhibit\u00A0“II”\r", document.Content.Text);
            // Offsets 4 to 13 hold the first label, its space and I, which are not bold (0). From
            // offset 18, after the word and, the second reference is all bold (-1).
            Assert.Equal((0, -1), (document.Range(4, 13).Font.Bold, document.Range(18, document.Content.End - 1).Font.Bold));
        }

        [Fact]
        public void Closing_agenda_makes_file_labels_of_the_body_cells_of_the_table_at_the_cursor()
        {
            document.Styles.Add("Table Heading");
            Table agenda = document.Tables.Add(document.Range(0, 0), 3, 2);
            string[] cells = { "Document", "Tab", "Share purchase agreement", "1", "Closing certificate", "2" };
            for (int n = 0; n < cells.Length; n++) agenda.Cell(n / 2 + 1, n % 2 + 1).Range.Text = cells[n];
            object heading = "Table Heading";
            // The first row gets Table Heading, and only the rows below it become labels.
            agenda.Rows[1].Range.set_Style(ref heading);
            // The cursor sits at the start of the first body cell, inside the agenda table.
            document.Range(agenda.Cell(2, 1).Range.Start, agenda.Cell(2, 1).Range.Start).Select();

            // As the window's OK does with file labels chosen and no firm label template.
            Assert.True(new ClosingAgenda().InsertClosingAgenda(true, false, null, null));

            Table labels = word.ActiveDocument.Tables[1];
            // The labels are made in a new document, which becomes the active one.
            Assert.NotSame(document, word.ActiveDocument);
            // The body cells fill the three-column labels row by row, and the last two cells stay
            // empty. \r\a ends each cell's text.
            Assert.Equal(new[] { "Share purchase agreement\r\a", "1\r\a", "Closing certificate\r\a", "2\r\a", "\r\a", "\r\a" },
                Enumerable.Range(0, 6).Select(n => labels.Cell(n / 3 + 1, n % 3 + 1).Range.Text));
        }

        [Fact]
        public void Finalize_removes_the_documents_content_controls_and_data_but_keeps_the_doc_id()
        {
            document.Content.Text = "Dear Ann\rHidden note\rDOC-7";
            // A text control covers the name at offsets 5 to 8.
            ContentControl name = document.ContentControls.Add(WdContentControlType.wdContentControlText, document.Range(5, 8));
            // The second paragraph is hidden and held in a rich text control, and the third
            // paragraph holds the document id control.
            document.Paragraphs[2].Range.Font.Hidden = -1;
            document.ContentControls.Add(WdContentControlType.wdContentControlRichText, document.Paragraphs[2].Range);
            document.ContentControls.Add(WdContentControlType.wdContentControlText, document.Paragraphs[3].Range).Tag = "LX-DOCUMENTID";
            DocumentPropertyUtil.SaveShortProperty("LX-SAVEDATA1", "answers");

            // As the window's OK does for the current document.
            Utils.FinalizeDocument(true, false);

            // The hidden paragraph goes with its control, the name control's text stays, and the
            // document id control is the only control left.
            Assert.Equal("Dear Ann\rDOC-7\r", document.Content.Text);
            Assert.Equal("LX-DOCUMENTID", document.ContentControls.Cast<ContentControl>().Single().Tag);
            Assert.Null(DocumentPropertyUtil.ReadProperty("LX-SAVEDATA1"));
        }
    }
}
