/*
 * Drives the add-in's ribbon callbacks against a Word document with three paragraphs and checks
 * the styles, indents, alignment, spacing and text they leave behind. The constructor replaces the
 * shared web API server's GetCompanySettings answer with one that returns a Styles section to
 * queries for the document's language. Dispose puts the previous answer back, so the change to the
 * shared server lasts only as long as one test instance, which xUnit makes per test. Each test
 * selects a character range, calls ribbon methods in the order a user would click them, then reads
 * the result through StyleOf or the Word object model.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Word;
using Newtonsoft.Json;
using SoldeTo;
using Xunit;

namespace AddIn.Tests
{
    /// <summary>The style and formatting tools, from behind the licence gate.</summary>
    [Collection("WebApi")]
    public class StyleToolsTests : RibbonTest
    {
        /// <summary>The document's language, whose firm settings the test's web API answers (and no other's).</summary>
        private const int Dutch = 1043;

        /// <summary>
        /// Holds whatever GetCompanySettings handler was registered before this test, or null if
        /// there was none; the replacement answer falls back to it, and Dispose restores it.
        /// </summary>
        private readonly Func<string, (int, string)> otherSettings;

        public StyleToolsTests(WebApiServer server) : base(server)
        {
            // The three keys name the firm's custom paragraph, indent and character styles; the
            // tests that use them add the named styles to the document themselves, since the
            // settings only name them.
            var styles = new Dictionary<string, string> { ["CustomParagraphStyles"] = "Body Text=Body,-", ["CustomIndentStyles"] = "Indent 1", ["CustomCharacterStyles"] = "Defined Term=Term" };
            // Serialized into the shape the add-in reads: a status code of 200 and a list of
            // sections, here a single one named Styles.
            string settings = JsonConvert.SerializeObject(new { StatusCode = 200, Data = new { Sections = new[] { new { SectionName = "Styles", KeyValues = styles } } } });
            server.Answers.TryGetValue("GetCompanySettings", out otherSettings);
            // Queries naming the document's language get these settings, and any other query goes
            // to the earlier handler; with no earlier handler the answer is a 404 with an empty
            // body.
            server.Answers["GetCompanySettings"] = q => q.Contains("languageId=" + Dutch) ? (200, settings) : otherSettings?.Invoke(q) ?? (404, "");
            // Word separates paragraphs with \r, so characters 0-7 are "Recitals", 9-26 "The
            // parties agree." and 28 onward "Signed"; every range in the tests is counted from
            // these offsets.
            document.Content.Text = "Recitals\rThe parties agree.\rSigned";
            // The whole content carries this language, so the add-in's settings query names it and
            // reaches the answer above.
            document.Content.LanguageID = (WdLanguageID)Dutch;
        }

        public override void Dispose()
        {
            // The key is removed first, so no handler is left behind when none existed before;
            // otherwise the saved one is put back.
            server.Answers.TryRemove("GetCompanySettings", out _);
            if (otherSettings != null) server.Answers["GetCompanySettings"] = otherSettings;
            base.Dispose();
        }

        /// <summary>
        /// Word numbers paragraphs from 1, and get_Style returns an object that must be cast to
        /// Style to read its local name.
        /// </summary>
        private string StyleOf(int paragraph) => ((Style)document.Paragraphs[paragraph].get_Style()).NameLocal;

        [Fact]
        public void Paragraph_menu_offers_the_firms_styles_and_normal_takes_the_personal_style_away()
        {
            document.Styles.Add("Body Text");
            // Offset 12 is the space after "The", so the caret sits inside paragraph 2.
            document.Range(12, 12).Select();

            // Builds the paragraph menu XML as the ribbon does when the menu is opened.
            string menu = addIn.Ribbon.GetDynamicContent(new Control { Id = "GalleryParagraphOptions" });
            addIn.Ribbon.ApplyParagraphStyleOf(new Control { Id = "LXCustomParagraphStyle1" });
            string styled = StyleOf(2);
            addIn.Ribbon.ApplyParagraphStyleOf(new Control { Id = "BtnNormalParagraph" });

            // The firm's single custom paragraph style is the last button, followed by the
            // separator and the closing menu tag.
            Assert.Contains("<button id=\"LXCustomParagraphStyle1\" getLabel=\"GetLabel\" onAction=\"OnParagraphButtonClick\" /><menuSeparator id =\"LXPSSep1\"/></menu>", menu);
            // Paragraph 2 first takes Body Text from the custom button, then the Normal button
            // returns it to Normal.
            Assert.Equal(new[] { "Body Text", "Normal" }, new[] { styled, StyleOf(2) });
        }

        [Fact]
        public void Indent_menu_buttons_apply_the_indent_style_and_no_indent_the_standard_one()
        {
            document.Styles.Add("Indent 1");
            // Offsets 3-15 run from inside "Recitals" into "The parties", so the selection touches
            // paragraphs 1 and 2 but not 3.
            document.Range(3, 15).Select();

            string menu = addIn.Ribbon.GetDynamicContent(new Control { Id = "GalleryIndentOptions" });
            addIn.Ribbon.ApplyIndentStyleOf(new Control { Id = "LXCustomIndentStyle1" });
            string[] indented = { StyleOf(1), StyleOf(2), StyleOf(3) };
            addIn.Ribbon.ApplyIndentStyleOf(new Control { Id = "BtnNoIndent" });

            // The no-indent button comes straight before the firm's indent button in the menu.
            Assert.Contains("<button id=\"BtnNoIndent\" getLabel=\"GetLabel\" onAction=\"OnIndentButtonClick\" /> <button id=\"LXCustomIndentStyle1\"", menu);
            // Only the paragraphs the selection touches take Indent 1; paragraph 3 stays Normal.
            Assert.Equal(new[] { "Indent 1", "Indent 1", "Normal" }, indented);
            Assert.Equal("Normal", StyleOf(1));
        }

        [Fact]
        public void Character_menu_shows_for_the_firms_character_styles_and_styles_only_the_selected_words()
        {
            // Added as a character style, so it can apply to part of a paragraph.
            document.Styles.Add("Defined Term", WdStyleType.wdStyleTypeCharacter);
            // Offsets 13-20 select the word "parties".
            document.Range(13, 20).Select();

            // The character menu shows here because the firm's settings list a character style.
            bool shown = addIn.Ribbon.GetVisible(new Control { Id = "GalleryCharacterOptions" });
            // The menu content is built, as opening it in the ribbon would, before its button is
            // pressed; its XML is not checked.
            addIn.Ribbon.GetDynamicContent(new Control { Id = "GalleryCharacterOptions" });
            addIn.Ribbon.ApplyCharacterStyleOf(new Control { Id = "LXCustomCharacterStyle1" });

            Assert.True(shown);
            // "parties" carries the character style, while "The", offsets 9-12 of the same
            // paragraph, stays Normal.
            Assert.Equal("Defined Term", ((Style)document.Range(13, 20).get_Style()).NameLocal);
            Assert.Equal("Normal", ((Style)document.Range(9, 12).get_Style()).NameLocal);
        }

        [Fact]
        public void Block_indent_toggles_on_both_sides()
        {
            document.Range(12, 12).Select();

            addIn.Ribbon.RunStyleTool(new Control { Id = "BtnToggleBlockIndent" });
            float[] indented = { document.Paragraphs[2].Format.LeftIndent, document.Paragraphs[2].Format.RightIndent };
            addIn.Ribbon.RunStyleTool(new Control { Id = "BtnToggleBlockIndent" });

            // One toggle indents paragraph 2 by 36 points on each side; the second toggle takes
            // the right indent back to 0.
            Assert.Equal(new[] { 36f, 36f }, indented);
            Assert.Equal(0f, document.Paragraphs[2].Format.RightIndent);
        }

        [Fact]
        public void Toggle_alignment_turns_a_left_aligned_paragraph_right_and_back()
        {
            document.Range(12, 12).Select();

            addIn.Ribbon.RunStyleTool(new Control { Id = "BtnToggleAlignment" });
            WdParagraphAlignment toggled = document.Paragraphs[2].Alignment;
            addIn.Ribbon.RunStyleTool(new Control { Id = "BtnToggleAlignment" });

            // A left-aligned paragraph toggles to right, and toggling again returns it to left.
            Assert.Equal(WdParagraphAlignment.wdAlignParagraphRight, toggled);
            Assert.Equal(WdParagraphAlignment.wdAlignParagraphLeft, document.Paragraphs[2].Alignment);
        }

        [Fact]
        public void Selected_words_become_a_paragraph_of_their_own()
        {
            document.Range(13, 20).Select();

            addIn.Ribbon.RunStyleTool(new Control { Id = "BtnMakeSelectionParagraph" });

            // Breaks go in on both sides of "parties", so paragraph 2 becomes three paragraphs;
            // the trailing \r is the document's final paragraph mark.
            Assert.Equal("Recitals\rThe \rparties\r agree.\rSigned\r", document.Content.Text);
        }

        [Fact]
        public void Line_spacing_is_set_on_the_selected_paragraphs()
        {
            document.Range(3, 15).Select();

            // SetLineSpacing is called on the Ribbon type itself rather than through the add-in
            // instance.
            Ribbon.SetLineSpacing(new Control { Id = "BtnDoubleSpacing" });

            // Paragraphs 1 and 2, which the selection touches, become double spaced; paragraph 3
            // stays single.
            Assert.Equal(new[] { WdLineSpacing.wdLineSpaceDouble, WdLineSpacing.wdLineSpaceDouble, WdLineSpacing.wdLineSpaceSingle },
                new[] { document.Paragraphs[1].LineSpacingRule, document.Paragraphs[2].LineSpacingRule, document.Paragraphs[3].LineSpacingRule });
        }

        [Fact]
        public void Paste_as_unformatted_text_takes_the_text_without_its_bold()
        {
            // -1 is Word's true for Font.Bold, so "Recitals" is made bold and then copied.
            document.Range(0, 8).Font.Bold = -1;
            document.Range(0, 8).Copy();
            // Offset 28 is the start of "Signed", so the pasted text lands directly before it.
            document.Range(28, 28).Select();

            Ribbon.PasteUnformattedText();

            Assert.Equal("Recitals\rThe parties agree.\rRecitalsSigned\r", document.Content.Text);
            // The pasted text occupies offsets 28-36, and a bold of 0 there shows the formatting
            // was not carried over.
            Assert.Equal(0, document.Range(28, 36).Font.Bold);
        }

        [Fact]
        public void Document_font_from_the_dialog_sets_normal_based_styles_and_headings_keep_their_size()
        {
            object normal = "Normal", body = "Body Text";
            // Body Text and Heading 1 are based directly on Normal, while Quote reaches Normal
            // only through Body Text.
            Style bodyText = document.Styles.Add("Body Text"), heading = document.Styles.Add("Heading 1"), quote = document.Styles.Add("Quote");
            bodyText.set_BaseStyle(ref normal);
            heading.set_BaseStyle(ref normal);
            heading.Font.Size = 16;
            quote.set_BaseStyle(ref body);

            // What the dialog's OK leads to, with "Styles based on Normal" chosen.
            new Ribbon.RibbonCommands().ApplyDocumentFont("Arial", 12, false);

            // Styles based directly on Normal take the new font name; Heading 1 keeps its own size
            // of 16, while Body Text takes 12.
            Assert.Equal(new object[] { "Arial", 12f, "Arial", 16f }, new object[] { bodyText.Font.Name, bodyText.Font.Size, heading.Font.Name, heading.Font.Size });
            // Quote, whose base is Body Text rather than Normal, keeps its font.
            Assert.NotEqual("Arial", quote.Font.Name);
            // Normal itself, which has no base style, is changed too.
            Assert.Equal(new object[] { "Arial", 12f }, new object[] { document.Styles["Normal"].Font.Name, document.Styles["Normal"].Font.Size });

            // With "All styles" chosen, Normal is changed as well.
            new Ribbon.RibbonCommands().ApplyDocumentFont("Georgia", 11, true);
            // The later call overwrites Normal's name and size again.
            Assert.Equal(new object[] { "Georgia", 11f }, new object[] { document.Styles["Normal"].Font.Name, document.Styles["Normal"].Font.Size });
        }
    }
}
