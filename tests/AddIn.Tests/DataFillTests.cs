/*
 * Builds a memo template of titled content controls and fills it from pane answers. It then checks
 * the text, that the empty courtesy copy is hidden, and that the closing filled from the data fill
 * answers is recorded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Word;
using SoldeTo.Common;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.General;
using Xunit;

namespace AddIn.Tests
{
    public class DataFillTests
    {
        private static Document Template(params string[] titles)
        {
            var document = new Application().Documents.Add();
            // One paragraph per title in the form "Title: .", where the dot marks the spot for the
            // control.
            document.Content.Text = string.Join("\r", titles.Select(t => t + ": ."));
            // ToList takes a fixed copy of the paragraphs before any controls are added.
            foreach (Paragraph paragraph in document.Paragraphs.Cast<Paragraph>().ToList())
            {
                Range at = paragraph.Range;
                string title = at.Text.Substring(0, at.Text.IndexOf(':'));
                // For "Date: ." the dot is at offset 6, so the control covers that single
                // character.
                at.Start = at.Start + at.Text.IndexOf('.');
                at.End = at.Start + 1;
                ContentControl cc = document.ContentControls.Add(WdContentControlType.wdContentControlRichText, at);
                cc.Title = title;
                cc.Tag = "LX-TEMPLATE";
            }
            return document;
        }

        [Fact]
        public void Memo_pane_answers_fill_the_template_and_an_empty_closing_takes_the_data_fill_answer()
        {
            Document memo = Template("Date", "To", "Re Line", "Closing", "Courtesy Copy");
            var pane = new PaneDTO { Date = new DateTime(2026, 3, 4), DateFormat = "d MMMM yyyy", CultureId = "en-US", Recipients = "Anna Smith\r\nAcme Ltd", ReLine = "Lease renewal", CC = "" };

            // The pane's Closing is empty, so "Yours truly" from the answers DTO fills it.
            PaneUtils.InsertGeneralTemplateDTO(memo, pane, TemplateType.Memo, null, answers: new PaneDTO { Closing = "Yours truly" });

            // Recipients split by \r\n become separate paragraphs, and the empty CC leaves a
            // single space in its control.
            Assert.Equal("Date: 4 March 2026\rTo: Anna Smith\rAcme Ltd\rRe Line: Lease renewal\rClosing: Yours truly\rCourtesy Copy:  \r", memo.Content.Text);
            // The emptied courtesy copy control is hidden; -1 is Word's true.
            Assert.Equal(-1, memo.ContentControls.Cast<ContentControl>().Single(cc => cc.Title == "Courtesy Copy").Range.Font.Hidden);
            Assert.Single((IEnumerable<ContentControl>)PaneUtils.ClosingsFound);
        }
    }
}
