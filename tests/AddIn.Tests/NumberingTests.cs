/*
 * Tests of paragraph numbering schemes, run through the scheme manager against documents built in
 * Word's Application. Most tests start from DocumentNumberedWithGen, which lays out a document's
 * list template, linked styles and styled paragraphs directly. The tests then read the document
 * back into scheme objects, change or delete its numbering, and compare list strings through
 * Numbers. Other tests import firm schemes from the web API's JSON answers or from a firm list
 * document, mark favourites, build style names, or combine a level with its base style. Each test
 * gets a new instance, so the constructor resets shared static state before taking the manager.
 */
using System.Linq;
using Microsoft.Office.Interop.Word;
using Microsoft.Win32;
using Newtonsoft.Json;
using SoldeTo;
using SoldeTo.Common.OfflineMode;
using SoldeTo.Windows.ParagraphNumbering;
using SoldeTo.Windows.ParagraphNumbering.Model.Enums;
using SoldeTo.Windows.ParagraphNumbering.Util;
using Xunit;

namespace AddIn.Tests
{
    /// <summary>Paragraph numbering schemes through the scheme manager on the Word stand-in.</summary>
    [Collection("WebApi")]
    public class NumberingTests
    {
        /// <summary>
        /// The web API server shared by the "WebApi" collection; a test registers an answer under a
        /// method name, and the server records the queries it receives.
        /// </summary>
        private readonly WebApiServer server;
        private readonly Application app = new Application();
        private readonly ParagraphNumberingSchemeManager manager;

        public NumberingTests(WebApiServer server)
        {
            this.server = server;
            // Offline mode state is static, so a test run earlier in the process could leave
            // cached responses that answer in place of the server; these four lines clear that
            // state.
            OfflineModeManager.IsOffline = false;
            OfflineModeManager.ForcedOfflineDate = null;
            OfflineModeManager.Responses.Clear();
            OfflineModeManager.CachedResponseSignatures = null;
            // A fresh add-in on this test's application, so code that reaches Word through
            // ThisAddIn.Instance sees the documents made here.
            ThisAddIn.Instance = new ThisAddIn { Application = app };
            // Read only after ThisAddIn.Instance is replaced.
            manager = ParagraphNumberingSchemeManager.Instance;
        }

        /// <summary>
        /// The document after the numbering window put the first three levels of the built-in
        /// "Gen" scheme in it: its list template, a linked style per level, paragraphs in those styles.
        /// </summary>
        private Document DocumentNumberedWithGen()
        {
            var doc = app.Documents.Add();
            // Four paragraphs split at "\r"; the fourth, "Body", gets no style and stays
            // unnumbered, so Numbers shows it as "[]".
            doc.Content.Text = "Definitions\rInterpretation\rHeadings\rBody";
            var gen = manager.GetBuiltInParagraphNumberingSchemeByName("Gen");
            // Named by GetListTemplateName, which is how the manager can find this template and
            // match it to "Gen".
            var template = doc.ListTemplates.Add(true, ListTemplateUtil.GetListTemplateName(gen));
            // Only three levels get a linked style, so the read-back scheme has three levels, not
            // all of Gen's.
            foreach (var level in gen.ParagraphNumberingLevels.Take(3))
            {
                var style = doc.Styles.Add(ListTemplateUtil.GetParagraphStyleName(gen, level.Index));
                // The style's left indent is the level's left indent plus its special indent, and
                // the first line goes back by the special indent. For level 2 (0.5 and 0.5
                // inches): left indent 72 points, first line -36, a hanging indent that the
                // read-back turns into 0.5, 0.5 and HANGING.
                style.ParagraphFormat.LeftIndent = app.InchesToPoints(level.ParagraphFormat.LeftIndent + level.ParagraphFormat.SpecialIndentValue);
                style.ParagraphFormat.FirstLineIndent = -app.InchesToPoints(level.ParagraphFormat.SpecialIndentValue);
                // -1 is Word's true for Bold; only level 1 is bold, which the read-back reports as
                // IsBold.
                style.Font.Bold = level.Index == 1 ? -1 : 0;
                // The continuation style is unused by any paragraph here, but changing a level to
                // continuation needs "Gen_L2 Cont", and deleting the scheme must remove it.
                doc.Styles.Add(ListTemplateUtil.GetContinuationParagraphStyleName(gen, level.Index));
                var listLevel = template.ListLevels[level.Index];
                listLevel.NumberFormat = level.NumberFormat;
                listLevel.NumberStyle = level.NumberStyle;
                listLevel.NumberPosition = app.InchesToPoints(level.NumberIndent);
                listLevel.TabPosition = app.InchesToPoints(level.TabPosition);
                // Linking the level to the style is what numbers a paragraph that has that style.
                listLevel.LinkedStyle = style.NameLocal;
            }
            // These literal names must equal what GetParagraphStyleName gives for Gen's levels 1
            // and 2. Paragraphs 2 and 3 share level 2, so they number "(a)" and "(b)".
            foreach (var (paragraph, style) in new[] { (1, "Gen_L1"), (2, "Gen_L2"), (3, "Gen_L2") })
                doc.Paragraphs[paragraph].set_Style((object)style);
            return doc;
        }

        /// <summary>
        /// Each paragraph's list string in brackets, joined by spaces; an unnumbered paragraph
        /// gives "[]".
        /// </summary>
        private static string Numbers(Document doc) => string.Join(" ", doc.Paragraphs.Cast<Paragraph>().Select(p => "[" + p.Range.ListFormat.ListString + "]"));

        [Fact]
        public void Document_numbering_is_read_back_into_its_scheme_without_its_unlinked_levels()
        {
            var doc = DocumentNumberedWithGen();

            // Reads the active document's list templates into scheme objects; the second call
            // fills the scheme's levels from the template it was matched to.
            manager.SyncWithListTemplatesFromDocument(true);
            var scheme = manager.ActiveDocumentParagraphNumberingSchemes.Cast<ParagraphNumberingScheme>().Single();
            Assert.True(ParagraphNumberingSchemeManager.SyncParagraphNumberingLevelsWithListTemplate(scheme, scheme.ToSync));

            Assert.Equal("Gen", scheme.Name);
            Assert.True(scheme.IsApplied);
            Assert.Equal("Definitions\r", manager.FirstParagraphsOfUsedActiveDocumentSchemes[scheme].Range.Text);
            Assert.Equal(3, scheme.ParagraphNumberingLevels.Count);
            var level2 = scheme.ParagraphNumberingLevels[1];
            // Index 1 is the second level.
            Assert.Equal(("(%2)", 1f, 0.5f, 0.5f, SpecialParagraphIndentation.HANGING),
                (level2.NumberFormat, level2.TabPosition, level2.ParagraphFormat.LeftIndent, level2.ParagraphFormat.SpecialIndentValue, level2.ParagraphFormat.SpecialIndentType));
            Assert.True(scheme.ParagraphNumberingLevels[0].ParagraphFormat.FontPreferences.IsBold);
            Assert.False(manager.IsReadOnlyParagraphNumberingScheme(scheme));
        }

        [Fact]
        public void Changing_a_paragraphs_level_renumbers_the_list()
        {
            var doc = DocumentNumberedWithGen();
            Assert.Equal("[1.] [(a)] [(b)] []", Numbers(doc));
            // LoadBehavior 3 lets COMAddIns.Update list the add-in, so that after Load its Object
            // gives the macros the add-in exposes.
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Office\Word\Addins\SoldeTo", "LoadBehavior", 3);
            app.COMAddIns.Update();
            ThisAddIn.Load(app);
            dynamic macros = app.COMAddIns.Item("SoldeTo").Object;

            doc.Paragraphs[3].Range.Select();
            // Moving paragraph 3 up to level 1 makes it the second level-1 item, "2.", and leaves
            // "(a)" as the only level-2 number.
            macros.ChangeListLevelInSelection(1, false);
            Assert.Equal("[1.] [(a)] [2.] []", Numbers(doc));

            doc.Paragraphs[2].Range.Select();
            // With the second argument true, paragraph 2 goes to level 2's continuation style: it
            // loses its number but keeps the scheme's indent style "Gen_L2 Cont".
            ListTemplateUtil.ChangeListLevelInSelection(2, true, "Gen");
            Assert.Equal("[1.] [] [2.] []", Numbers(doc));
            Assert.Equal("Gen_L2 Cont", ((Style)doc.Paragraphs[2].get_Style()).NameLocal);
        }

        [Fact]
        public void Level_with_a_new_line_after_its_number_is_read_back_as_such()
        {
            var doc = DocumentNumberedWithGen();
            var gen = manager.GetBuiltInParagraphNumberingSchemeByName("Gen");
            // Level 2 gets no trailing character first; the NEW_LINE call then puts a line break
            // ("\v") at the start of paragraph 2's text.
            doc.ListTemplates[1].ListLevels[2].TrailingCharacter = WdTrailingCharacter.wdTrailingNone;
            ListTemplateUtil.AddRemoveNewLineCharacterIfExists(TrailingCharacter.NEW_LINE, ListTemplateUtil.GetAllListsUsingListTemplate("Gen"), "Gen", gen.ParagraphNumberingLevels[1]);
            Assert.Equal("\vInterpretation\r", doc.Paragraphs[2].Range.Text);

            manager.SyncWithListTemplatesFromDocument(true);
            var scheme = manager.ActiveDocumentParagraphNumberingSchemes.Cast<ParagraphNumberingScheme>().Single();
            ParagraphNumberingSchemeManager.SyncParagraphNumberingLevelsWithListTemplate(scheme, scheme.ToSync);
            // The read-back reports level 2 as NEW_LINE and the other two levels as TAB.
            Assert.Equal(new[] { TrailingCharacter.TAB, TrailingCharacter.NEW_LINE, TrailingCharacter.TAB }, scheme.ParagraphNumberingLevels.Select(l => l.TrailingCharacter).ToArray());

            // TAB takes the line break out again, leaving the paragraph's text as it was.
            ListTemplateUtil.AddRemoveNewLineCharacterIfExists(TrailingCharacter.TAB, ListTemplateUtil.GetAllListsUsingListTemplate("Gen"), "Gen", gen.ParagraphNumberingLevels[1]);
            Assert.Equal("Interpretation\r", doc.Paragraphs[2].Range.Text);
        }

        [Fact]
        public void Deleting_a_scheme_from_the_document_unnumbers_its_paragraphs()
        {
            var doc = DocumentNumberedWithGen();

            // Removing the template and its linked styles sends paragraphs back to Normal with no
            // numbers, and takes the continuation styles too.
            ListTemplateUtil.DeleteListTemplateAndLinkedStyles(manager.GetBuiltInParagraphNumberingSchemeByName("Gen"));

            Assert.Equal("[] [] [] []", Numbers(doc));
            Assert.Equal("Normal", ((Style)doc.Paragraphs[1].get_Style()).NameLocal);
            Assert.False(ListTemplateUtil.CheckIfStyleExistsInDocument("Gen_L2 Cont"));
        }

        [Fact]
        public void Edited_scheme_replaces_its_earlier_copy_and_its_continuation_paragraphs_follow_the_text()
        {
            var scheme = ParagraphNumberingScheme.CreateNew(name: "Memo", displayName: "Memo");
            manager.AddCustomParagraphNumberingSchemeToActiveDocumentSchemes(scheme);
            var edited = scheme.Clone();
            var level = edited.ParagraphNumberingLevels[1];
            level.NumberFormat = "%1.%2";
            level.ParagraphFormat.LeftIndent = 1f;
            level.ParagraphFormat.SpecialIndentValue = 0.75f;

            // Adding a scheme under a name already present replaces the earlier copy instead of
            // adding a second one.
            manager.AddCustomParagraphNumberingSchemeToActiveDocumentSchemes(edited);

            Assert.Same(edited, manager.GetActiveDocumentParagraphNumberingSchemeByName("Memo"));
            Assert.Single(manager.GetAllParagraphNumberingSchemesInActiveDocument(), s => s.Name == "Memo");
            // Each "%n" shows as its first number, so "%1.%2" gives "1.1".
            Assert.Equal("1.1", level.FirstNumberFormatRepresentation);
            // While the continuation format mirrors the numbering format, its left indent is the
            // level's left plus special indent (1 + 0.75 = 1.75), with no special indent.
            Assert.Equal((1.75f, SpecialParagraphIndentation.NONE), (level.ContinuationParagraphFormat.LeftIndent, level.ContinuationParagraphFormat.SpecialIndentType));
            level.ContinuationParagraphFormat.MirrorNumberingParagraphFormat = false;
            level.ParagraphFormat.LeftIndent = 2f;
            // Once mirroring is off, the continuation keeps 1.75 although the level's indent moved
            // to 2.
            Assert.Equal(1.75f, level.ContinuationParagraphFormat.LeftIndent);
        }

        [Fact]
        public void Exported_schemes_are_imported_as_the_firm_list_in_its_folders()
        {
            var exported = manager.GetBuiltInParagraphNumberingSchemeByName("Art").Clone();
            exported.Name = "FirmArt";
            // Null properties are left out, so the import must fill the values the JSON does not
            // carry.
            string json = JsonConvert.SerializeObject(exported, Formatting.Indented, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
            server.Answers["GetFirmParagraphNumberingSchemes"] = q => (200, "{\"StatusCode\":200,\"Data\":[" + json + "]}");
            // The firm list structure files "FirmArt" under the "Corporate" folder with its
            // display name.
            server.Answers["DownloadCompanyFirmListStructure"] = q => (200, "{\"StatusCode\":200,\"Data\":{\"Lists\":[{\"CategoryName\":\"Corporate\",\"Lists\":[{\"Name\":\"FirmArt\",\"DisplayName\":\"Firm articles\"}]}]}}");
            // Cleared so that the Contains assertion below shows the import added the name.
            ThisAddIn.Instance.KnownLists.Clear();

            manager.SyncWithListTemplatesFromFirmJSON();

            var found = manager.GetFirmScheme("FirmArt");
            Assert.Equal("Corporate", found.Key.Single().Name);
            Assert.Equal("Firm articles", found.Value.DisplayName);
            Assert.Equal(TreeViewStartLocation.FIRM, found.Value.TreeStartLocation);
            Assert.Equal(exported.ParagraphNumberingLevels.Select(l => (l.NumberFormat, l.TabPosition, l.ParagraphFormat.LeftIndent)),
                found.Value.ParagraphNumberingLevels.Select(l => (l.NumberFormat, l.TabPosition, l.ParagraphFormat.LeftIndent)));
            // The first level's style to follow keeps the "Art" name of the scheme it was cloned
            // from.
            Assert.Equal("Art_L2", found.Value.ParagraphNumberingLevels[0].ParagraphFormat.StyleToFollow);
            Assert.Contains("FirmArt", ThisAddIn.Instance.KnownLists);
            Assert.DoesNotContain(manager.ParagraphNumberingSchemeTypes, t => t.IsDefault);
        }

        [Fact]
        public void Firm_list_document_gives_the_firm_schemes()
        {
            // Static, so the finally block sets it back to null, which keeps later tests from
            // reading this document.
            ThisAddIn.FirmListDocument = DocumentNumberedWithGen();
            // An empty firm list structure, so the scheme is found with no folders.
            server.Answers["DownloadCompanyFirmListStructure"] = q => (200, "{\"StatusCode\":200,\"Data\":{\"Lists\":[]}}");
            try
            {
                manager.SyncWithListTemplatesFromFirmDocument();
                var scheme = manager.GetFirmScheme("Gen").Value;
                // The third argument makes the levels read from the firm list document rather than
                // from the active document.
                Assert.True(ParagraphNumberingSchemeManager.SyncParagraphNumberingLevelsWithListTemplate(scheme, scheme.ToSync, ThisAddIn.FirmListDocument));

                Assert.Equal(new[] { "%1.", "(%2)", "(%3)" }, scheme.ParagraphNumberingLevels.Select(l => l.NumberFormat));
                // The template's tab position in points is read back in inches, here Gen's 1.5.
                Assert.Equal(1.5f, scheme.ParagraphNumberingLevels[2].TabPosition);
            }
            finally { ThisAddIn.FirmListDocument = null; }
        }

        [Fact]
        public void Favourite_firm_scheme_is_listed_and_its_name_saved()
        {
            var favourite = manager.GetBuiltInParagraphNumberingSchemeByName("Rep").Clone();
            favourite.Name = "FirmRep";
            string json = JsonConvert.SerializeObject(favourite);
            server.Answers["GetFirmParagraphNumberingSchemes"] = q => (200, "{\"StatusCode\":200,\"Data\":[" + json + "]}");
            // Saving the favourite calls UpdateCustomSetting, which must succeed; the query has to
            // carry the scheme's name.
            server.Answers["UpdateCustomSetting"] = q => (200, "{\"StatusCode\":200}");
            manager.SyncWithListTemplatesFromFirmJSON();
            var scheme = manager.GetFirmScheme("FirmRep").Value;

            manager.SetFavoriteParagraphNumberingScheme(scheme);

            Assert.Contains(scheme, manager.FavoritesParagraphNumberingSchemes);
            Assert.True(scheme.IsSchemeFavorite);
            Assert.Contains(server.Queries, q => q.StartsWith("UpdateCustomSetting") && q.Contains("FirmRep"));
            manager.RemoveFavoriteParagraphNumberingScheme(scheme);
            Assert.DoesNotContain(scheme, manager.FavoritesParagraphNumberingSchemes);
        }

        [Theory]
        [InlineData("Gen", 3, "(i)")]
        [InlineData("Art", 1, "ARTICLE 1")]
        [InlineData("Art", 2, "1.1")]
        public void Level_shows_its_first_number_in_its_style(string scheme, int level, string expected)
        {
            // Levels are numbered from 1 but held in a list indexed from 0.
            Assert.Equal(expected, manager.GetBuiltInParagraphNumberingSchemeByName(scheme).ParagraphNumberingLevels[level - 1].FirstNumberFormatRepresentation);
        }

        [Fact]
        public void Style_names_carry_the_scheme_prefix_alias_and_level()
        {
            var scheme = new ParagraphNumberingScheme { Name = "Agr", RootStylePrefix = "H", StyleAliasPrefix = "h" };
            // A scheme with a root prefix names its level style as prefix and level, then a comma
            // and the alias prefix with the level; its continuation style uses only the root
            // prefix plus " Cont".
            Assert.Equal("H2,h2", ListTemplateUtil.GetParagraphStyleName(scheme, 2));
            Assert.Equal("H2 Cont", ListTemplateUtil.GetContinuationParagraphStyleName(scheme, 2));
            Assert.Equal(("H", "h"), (ListTemplateUtil.GetRootStyleNamePrefix("H1,h1"), ListTemplateUtil.GetStyleAliasPrefix("H1,h1")));
            // A name such as "Agr_L1", built from the scheme name without a prefix, yields no root
            // prefix.
            Assert.Null(ListTemplateUtil.GetRootStyleNamePrefix("Agr_L1"));
            Assert.True(ListTemplateUtil.CheckIfStyleIsContinuationStyle("Agr_L3 Cont"));
            Assert.False(ListTemplateUtil.CheckIfStyleIsParagraphNumberingLevelStyle("Heading 1"));
        }

        [Fact]
        public void Level_opened_and_saved_unchanged_keeps_no_values_of_its_own()
        {
            var doc = app.Documents.Add();
            Style levelStyle = doc.Styles.Add("Agr_L1"), continuationStyle = doc.Styles.Add("Agr_L1 Cont");
            levelStyle.Font.Bold = -1;
            levelStyle.ParagraphFormat.SpaceAfter = 12;
            continuationStyle.ParagraphFormat.SpaceBefore = 6;
            var level = new ParagraphNumberingLevel { Index = 1 };
            level.ContinuationParagraphFormat.MirrorNumberingParagraphFormat = false;
            // The style cache is static, so styles cached by another test under the same names are
            // cleared first.
            ParagraphNumberingLevelBaseStyleCombined.CachedStyles.Clear();

            // The level's dialog opened on Normal as base style and saved unchanged.
            ParagraphNumberingLevelBaseStyleCombined.CreateFromLevel(level, "Normal", "Agr_L1", "Agr_L1 Cont").UpdateOriginal();

            // The styles carry bold, 12 points after and 6 points before, yet a level saved
            // unchanged keeps null for each and stores none of these values of its own.
            Assert.Equal(new object[] { null, null, null },
                new object[] { level.ParagraphFormat.FontPreferences.IsBold, level.ParagraphFormat.SpacingAfter, level.ContinuationParagraphFormat.SpacingBefore });
        }
    }
}
