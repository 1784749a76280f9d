using System;
using System.Linq;
using Microsoft.Office.Interop.Word;
using SoldeTo;
using Xunit;

namespace AddIn.Tests
{
    /// <summary>The ribbon's commands as Word calls them, past the licence gate (the test's web API lets the user in).</summary>
    [Collection("WebApi")]
    public class RibbonCommandsTests : RibbonTest
    {
        public RibbonCommandsTests(WebApiServer server) : base(server)
        {
        }

        [Fact]
        public void Print_current_page_sends_the_page_holding_the_selection_to_the_active_printer()
        {
            document.Content.Text = "Page one\fPage two\fPage three";
            word.ActivePrinter = "Office Laser";
            document.Range(12, 12).Select();

            Click("PrintCurrentPage");

            Assert.Equal("Office Laser|Page two", string.Join(",", word.PrintJobs.Select(j => j.Printer + "|" + j.Text)));
        }

        [Fact]
        public void Empty_last_section_is_removed_and_the_document_ends_with_its_previous_section()
        {
            document.Content.Text = "Agreement";
            document.Range(9, 9).InsertBreak(WdBreakType.wdSectionBreakNextPage);

            Click("RemoveTrailingSectionBreak");

            Assert.Equal(1, document.Sections.Count);
            Assert.Equal("Agreement\r", document.Content.Text);
        }

        [Fact]
        public void Bookmarks_view_toggles()
        {
            Click("AddendaBookmarks");
            bool shown = document.ActiveWindow.View.ShowBookmarks;
            Click("AddendaBookmarks");

            Assert.True(shown);
            Assert.False(document.ActiveWindow.View.ShowBookmarks);
        }

        [Fact]
        public void Commands_do_nothing_when_the_licence_gate_refuses()
        {
            server.Answers.TryRemove("AssureLogin", out _);
            document.Content.Text = "Agreement";
            document.Range(9, 9).InsertBreak(WdBreakType.wdSectionBreakNextPage);

            Click("RemoveTrailingSectionBreak");
            Click("AddendaBookmarks");

            Assert.Equal(2, document.Sections.Count);
            Assert.False(document.ActiveWindow.View.ShowBookmarks);
        }
    }
}
