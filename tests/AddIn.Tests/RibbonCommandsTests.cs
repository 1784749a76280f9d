using System;
using System.Linq;
using Microsoft.Office.Interop.Word;
using Microsoft.Win32;
using SoldeTo;
using Xunit;

namespace AddIn.Tests
{
    /// <summary>
    /// The commands of RibbonCommands: print current page (no licence check) as Word calls it; the others from behind
    /// the licence gate, and the gate refusing them.
    /// </summary>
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
            // Offset 12 lies in the second page, because the first page's text and its \f page
            // break take offsets 0 to 8.
            document.Range(12, 12).Select();

            Click("PrintCurrentPage");

            Assert.Equal("Office Laser|Page two", string.Join(",", word.PrintJobs.Select(j => j.Printer + "|" + j.Text)));
        }

        [Fact]
        public void Empty_last_section_is_removed_and_the_document_ends_with_its_previous_section()
        {
            document.Content.Text = "Agreement";
            // Offset 9 is just past the nine letters of the text, so the section break leaves an
            // empty last section.
            document.Range(9, 9).InsertBreak(WdBreakType.wdSectionBreakNextPage);

            new Ribbon.RibbonCommands().RemoveEmptyLastSection();

            Assert.Equal(1, document.Sections.Count);
            Assert.Equal("Agreement\r", document.Content.Text);
        }

        [Fact]
        public void Bookmarks_view_toggles()
        {
            new Ribbon.RibbonCommands().ToggleBookmarksView();
            bool shown = document.ActiveWindow.View.ShowBookmarks;
            // The first toggle showed the bookmarks, so this second toggle must hide them again.
            new Ribbon.RibbonCommands().ToggleBookmarksView();

            Assert.True(shown);
            Assert.False(document.ActiveWindow.View.ShowBookmarks);
        }

        [Fact]
        public void Commands_do_nothing_without_a_sign_in()
        {
            document.Content.Text = "Agreement";
            document.Range(9, 9).InsertBreak(WdBreakType.wdSectionBreakNextPage);
            // Earlier hits on the shared server are cleared so that the check below sees only what
            // these two clicks do.
            server.Hits.TryRemove("AssureLogin", out _);

            Click("RemoveTrailingSectionBreak");
            Click("AddendaBookmarks");

            Assert.False(server.Hits.ContainsKey("AssureLogin"));
            // Two sections and hidden bookmarks mean that both commands were refused.
            Assert.Equal(2, document.Sections.Count);
            Assert.False(document.ActiveWindow.View.ShowBookmarks);
        }
    }
}
