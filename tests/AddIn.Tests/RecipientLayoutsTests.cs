using System.Linq;
using Microsoft.Office.Interop.Word;
using SoldeTo.Common;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.General;
using Xunit;

namespace AddIn.Tests
{
    /// <summary>
    /// Recipients into the templates' blocks, as the panes' OK puts them (the panes are WPF, which cannot show
    /// here): a letter's table layout and the labels of a label template.
    /// </summary>
    public class RecipientLayoutsTests
    {
        private static ContentControl Control(Range range, string title)
        {
            ContentControl control = range.ContentControls.Add(WdContentControlType.wdContentControlRichText);
            control.Tag = "LX-TEMPLATE";
            control.Title = title;
            return control;
        }

        [Fact]
        public void Three_recipients_of_a_letter_stand_side_by_side_in_a_table()
        {
            Document letter = new Application().Documents.Add();
            letter.Content.Text = "To";
            Control(letter.Paragraphs[1].Range, "Recipient(s)");
            // The widths the firm keeps for the recipients' table, the second one left as it is.
            letter.CustomDocumentProperties.Add("RecipTableWidth", false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString, "150,");
            var pane = new PaneDTO { Recipients = "Anna Smith\v1 Main St\v\vBen Ode\v\vCara Lux" };

            // As the letter pane's OK does with the firm's default layout settings (three and more side by side).
            PaneUtils.InsertGeneralTemplateDTO(letter, pane, TemplateType.Letter, new PaneSettings());

            Table table = letter.Tables.Cast<Table>().Single();
            Assert.Equal(new[] { "Anna Smith\v1 Main St", "Ben Ode", "Cara Lux" }, Enumerable.Range(1, 3).Select(c => table.Cell(1, c).Range.Text.TrimEnd('\r', '\a')));
            Assert.Equal(new float[] { 150, 0 }, new[] { table.Columns[1].PreferredWidth, table.Columns[2].PreferredWidth });
        }

        [Fact]
        public void Each_recipient_control_of_a_label_template_gets_one_recipients_address()
        {
            Document labels = new Application().Documents.Add();
            Table sheet = labels.Tables.Add(labels.Content, 2, 2);
            foreach (Cell cell in sheet.Range.Cells)
            {
                // As the template designer titles the address field of a label.
                Control(labels.Range(cell.Range.Start, cell.Range.End - 1), "Recipient");
            }

            // As the labels pane's OK does: two recipients from the second label on.
            PaneUtils.InsertLabelTemplateDTO(labels, new PaneDTO { Recipients = "Anna Smith\r\n1 Main St\r\n\r\nBen Ode", StartAtLabelNumber = 2 }, false);

            Assert.Equal(new[] { " ", "Anna Smith\r1 Main St", "Ben Ode", " " }, labels.ContentControls.Cast<ContentControl>().Select(c => c.Range.Text));
        }
    }
}