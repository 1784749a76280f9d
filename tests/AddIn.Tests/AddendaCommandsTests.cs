using System;
using System.Linq;
using Microsoft.Office.Interop.Word;
using Microsoft.Win32;
using SoldeTo;
using SoldeTo.Addenda;
using Xunit;

namespace AddIn.Tests
{
    /// <summary>
    /// The addenda buttons, from behind the licence gate. Move, delete, cross-reference and options
    /// open WPF windows, which cannot open here: the test does what the window reads and its OK does.
    /// </summary>
    [Collection("WebApi")]
    public class AddendaCommandsTests : RibbonTest
    {
        public AddendaCommandsTests(WebApiServer server) : base(server)
        {
            document.Content.Text = "See ";
            string[] names = { "Deeds", "Maps", "Plans" };
            for (int n = 0; n < names.Length; n++) AddAddendum("Appendix", (n + 1).ToString(), names[n]);
            ContentControl[] titles = TitleControls();
            for (int n = 0; n < names.Length; n++) document.Bookmarks.Add("Addenda" + names[n], titles[n].Range);
        }

        /// <summary>An addendum as the insert window leaves it: its own section and the titled controls (the bookmark over the title comes once all are in).</summary>
        private void AddAddendum(string type, string number, string title)
        {
            document.Range(document.Content.End - 1, document.Content.End - 1).InsertBreak(WdBreakType.wdSectionBreakNextPage);
            Range at = document.Range(document.Content.End - 1, document.Content.End - 1);
            at.Text = $"{type} {number} {title}";
            int n = at.Start + type.Length + 1;
            at.ContentControls.Add(WdContentControlType.wdContentControlRichText, document.Range(n, n + number.Length)).Title = type;
            at.ContentControls.Add(WdContentControlType.wdContentControlRichText).Title = "Addenda title";
        }

        private ContentControl[] TitleControls() => document.ContentControls.Cast<ContentControl>().Where(c => c.Title == "Addenda title").ToArray();

        [Fact]
        public void Moving_addenda_reorders_and_renumbers_them_and_their_references_follow()
        {
            document.Hyperlinks.Add(document.Range(4, 4), "#AddendaPlans", TextToDisplay: "Appendix 3");

            // As the move window lists the addenda and its OK takes them in the order the user set.
            AddendaCommands.MoveAddenda(AddendaCommands.ReadAddendas(), new[] { "Appendix 3 Plans", "Appendix 1 Deeds", "Appendix 2 Maps" }.ToList(), true);

            Assert.Equal("See Appendix 1\fAppendix 1 Plans\fAppendix 2 Deeds\fAppendix 3 Maps\r", document.Content.Text);
            Assert.Equal("Appendix 1", document.Hyperlinks.Cast<Hyperlink>().Single().TextToDisplay);
        }

        [Fact]
        public void A_cross_reference_to_an_addendum_is_inserted_at_the_cursor_and_follows_renumbering()
        {
            TitleControls()[1].Range.ContentControls[1].Range.Text = "5";
            document.Range(4, 4).Select();
            // As the cross-reference window's OK does for the addendum picked in its list, renumbering on.
            AddendaCommands.InsertXRef("Appendix 5 Maps", "Appendix 5", document.Bookmarks["AddendaMaps"], false, true);

            Hyperlink link = document.Hyperlinks.Cast<Hyperlink>().Single();
            Assert.Equal(("AddendaMaps", "Appendix 2"), (link.SubAddress, link.TextToDisplay));
            Assert.StartsWith("See Appendix 2\f", document.Content.Text);
            Assert.Equal("Appendix 2 Maps", TitleControls()[1].Range.Text);
        }

        [Fact]
        public void Paragraph_cross_reference_runs_words_cross_reference_command_and_underlines_the_links_to_addenda()
        {
            document.Range(4, 4).Select();
            word.BuiltInCommands[775] = () => document.Hyperlinks.Add(word.Selection.Range, "#AddendaDeeds", TextToDisplay: "Appendix 1");

            new Ribbon.RibbonCommands().RunWordCrossReference();

            Assert.Equal(WdUnderline.wdUnderlineSingle, document.Hyperlinks[1].Range.Font.Underline);
        }

        [Fact]
        public void Addenda_options_are_stored_for_the_other_addenda_windows()
        {
            AddendaCommands.StoreOptionsInRegistry(false, true, false, true);

            Assert.Equal("True", Registry.GetValue(SoldeTo.Common.ConfigSettings.VelvirenKeyFolder, "AddendumDeleteHighlightIsChecked", null)?.ToString());
        }
    }
}
