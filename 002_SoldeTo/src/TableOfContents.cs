/*
 * Backs a WPF dialog that collects Word table-of-contents options and lets the user browse,
 * update, go to or delete the tables of contents already in DOC. The constructor fills every
 * control from SettingsManager defaults and lists each TOC field as a "Section (Page)" entry. When
 * the selection sits inside a "TOC_" bookmark, it reloads that table's titles from its content
 * controls, its dialog state from the title control's Tag, and its per-level styles from the
 * field's \t switch. Per-level Bold, AllCaps and 12-pt spacing choices live in tocStyleSwitches,
 * are edited through nine level toggles plus group buttons, and are summarized by
 * Refresh_Commands. SerializeData and ReadSerializedData round-trip the options through
 * TOCSerializer. The footer helpers rewrite page numbers, restart numbering and suppress the
 * first-page number section by section.
 */
using SoldeTo.Common;
using SoldeTo.Common.Language;
using SoldeTo.MultiLanguage;
using SoldeTo.Pagination;
using SoldeTo.Windows;
using SoldeTo.Windows.ParagraphNumbering.Model;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Window = Microsoft.Office.Interop.Word.Window;
using Style = Microsoft.Office.Interop.Word.Style;
using ContentControl = Microsoft.Office.Interop.Word.ContentControl;
using CheckBox = System.Windows.Controls.CheckBox;
using SoldeTo.Util;

namespace SoldeTo
{
    /// <summary>
    /// Interaction logic for Table_Of_Contents.xaml
    /// </summary>
    public partial class TableOfContents : VelvirenWindow
    {
        #region Variables
        /// <summary>
        /// Scratch values for the page and section of each table while the constructor builds the
        /// browse list labels.
        /// </summary>
        private int sec;
        private int page;
        /// <summary>
        /// Number of TOC fields counted in the constructor; it sets how many browse entries are
        /// created, and RemovePageNumberingForLevels also increments it.
        /// </summary>
        private int NrTOCs;
        /// <summary>
        /// Digits with at most one optional dot; the empty string also matches.
        /// RightTab_PreviewTextInput uses it while the text box has no dot yet.
        /// </summary>
        private const string FLOAT_REGEX = @"^[0-9]*\.?[0-9]*$";
        /// <summary>
        /// Digits only; used for typed input once the right-tab text already contains a dot, so a
        /// second dot is refused.
        /// </summary>
        private const string NATURAL_NO_REGEX = @"^[0-9]*$";

        private string FLOAT_CONVERSION_ERROR_MESSAGE;
        private string FLOAT_CONVERSION_ERROR_TITLE;

        /// <summary>
        /// Set as the Tag of the content control that wraps the page-number paragraph in a footer.
        /// </summary>
        private const string PAGE_NUMBERING_CONTROL_TAG = "LX-PAGENUMBERING";
        /// <summary>
        /// Compared against a content control's Title, not its Tag; the Tag of that same control
        /// carries the serialized dialog state.
        /// </summary>
        private const string TITLE_TAG = "LX-TOCTITLE";
        /// <summary>
        /// Compared against a content control's Title to find the title repeated on the second
        /// page.
        /// </summary>
        private const string SECOND_PAGE_TITLE_TAG = "LX-TOCTITLEP2";
        /// <summary>
        /// Set and later matched as a content control Tag to find the page caption ("Page") above
        /// the entries.
        /// </summary>
        private const string PAGE_TITLE_TAG = "LX-TOCPAGETITLE";

        /// <summary>
        /// Set by the constructor when the selection lies inside a bookmark whose name starts with
        /// "TOC_". A non-null value means the dialog reopened an existing table, so its titles and
        /// styles are read back and the Position choice is locked.
        /// </summary>
        private Bookmark currentTocBookmark;

        /// <summary>
        /// Per-level style switches, indexed as [switchType, level] with level 1 to 9.
        /// Switches[switchType] exposes the same flags as a zero-based sequence.
        /// </summary>
        private TocStyleSwitches tocStyleSwitches;
        /// <summary>
        /// Kept beside tocStyleSwitches so HasTocSwitchChanged can tell which level flags the user
        /// changed.
        /// </summary>
        private TocStyleSwitches originalTocStyleSwitches;

        /// <summary>
        /// Set once the Default button has been pressed. RefreshDefaultButtonIsEnabled then stops
        /// trusting hasToc1SettingsDifferences and compares only the current switches with the
        /// settings.
        /// </summary>
        private bool applyDefaultSettings;
        private bool hasToc1SettingsDifferences;
        private bool initialToc1Centered;

        /// <summary>
        /// The nine level toggle buttons; level i is at index i - 1, matching
        /// tocStyleSwitches[type, i].
        /// </summary>
        public List<ToggleButton> tocLevelButtons;
        /// <summary>
        /// Items source for the Position combo, keyed by PositionEnum.
        /// RemoveInsertAtCursorPositionIfNeeded removes the InsertAtCursor entry from this same
        /// list.
        /// </summary>
        private List<KeyValuePair<PositionEnum, string>> positions;
        /// <summary>
        /// Right tab position in points, used for the tab stop that right-aligns the page caption
        /// in InsertPageOrSectionCaption.
        /// </summary>
        private float tabPositionPoints;

        private float Spacing;
        /// <summary>
        /// The switch type (Bold, AllCaps, Space12Before, Space12After) that the level toggles
        /// currently show and edit.
        /// </summary>
        private TocStyleSwitchType SelectedTocStyleSwitchType;
        /// <summary>
        /// Spacing values in points shown as "N pt"; the Down handlers clamp them at 0 and the Up
        /// handlers never cap them.
        /// </summary>
        private int NumericUpDownAfter;
        private int NumericUpDownBefore;
        private Boolean[] LevelForDelete;

        /// <summary>
        /// Used by HasToc1SettingsDifferences to convert the inch-based right-indent setting to
        /// points.
        /// </summary>
        private Microsoft.Office.Interop.Word.Application app;
        /// <summary>
        /// Document whose fields, tables of contents and bookmarks the dialog reads and changes.
        /// </summary>
        public Document DOC;
        /// <summary>
        /// Parallel arrays: tabType[k] is the display name and tabTypeValues[k] the value for the
        /// same leader. Serialized tab leaders store k, the index into tabType, not the value.
        /// </summary>
        private string[] tabType;
        private int[] tabTypeValues;
        /// <summary>
        /// Nine tab-leader combos and nine page-number check boxes; level i is at index i - 1 in
        /// both lists.
        /// </summary>
        private List<ComboBox> TabLeaders;
        private List<CheckBox> PageNumbers;
        public List<WdBuiltinStyle> TOCwdBuiltinStyles;
        /// <summary>
        /// Cache for SectionCaption; it stays null until the property is first read.
        /// </summary>
        private string sectionCaption;
        /// <summary>
        /// msoLanguageIDNone marks "not read yet", so ActiveLanguage fetches the document language
        /// on first use.
        /// </summary>
        private MsoLanguageID activeLanguage;
        /// <summary>
        /// Set to true by every spacing button handler. ReadSerializedData resets both flags after
        /// replaying saved values, so only edits made by the user count as changes.
        /// </summary>
        private bool spaceBeforeChanged;
        private bool spaceAfterChanged;
        /// <summary>
        /// Style names to include per TOC level: lists[level - 1] holds the styles for that level.
        /// It is first filled from the TOCIncludeStyles setting and replaced from the \t switch
        /// when an existing table is opened.
        /// </summary>
        public List<List<string>> lists;
        /// <summary>
        /// Right-tab text as first shown by PopulateRightTab, kept so a later edit can be detected
        /// by comparison.
        /// </summary>
        private string initialRightTab;
        #endregion

        #region Properties

        public Field CreatedTOCField { get; set; }

        public bool UseHeadingStyles { get; set; } = true;

        public bool UseOtherStyles { get; set; } = true;

        /// <summary>
        /// Range of the current TOC bookmark without a form-feed (page or section break) at either
        /// end; null when no TOC bookmark was found. The first check looks at the last character
        /// and the second at the first. For example, "\f...entries...\f" loses one character at
        /// each end, while a range with no breaks is returned as is.
        /// </summary>
        Range TrimmedCurrentTocBookmarkRange
        {
            get
            {
                if (currentTocBookmark != null)
                {
                    var range = currentTocBookmark.Range;
                    if (range.Text.Length > 0)
                    {
                        // A duplicate collapsed to the end and extended one character back covers
                        // exactly the last character, so its Text can be compared without changing
                        // range.
                        var startRange = range.Duplicate;
                        startRange.Collapse(WdCollapseDirection.wdCollapseEnd);
                        startRange.MoveStart(WdUnits.wdCharacter, -1);
                        if (startRange.Text == "\f") // Trim page break character at the end
                        {
                            range.MoveEnd(WdUnits.wdCharacter, -1);
                        }
                        var endRange = range.Duplicate;
                        endRange.Collapse(WdCollapseDirection.wdCollapseStart);
                        endRange.MoveEnd(WdUnits.wdCharacter, 1);
                        if (endRange.Text == "\f") // Trim page break character at the start
                        {
                            range.MoveStart(WdUnits.wdCharacter, 1);
                        }
                    }
                    return range;
                }

                return null;
            }
        }
        /// <summary>
        /// Reads the TocHeaderSectionCaption setting in the active language with an empty default
        /// and caches it. An empty result is not null, so it is cached too and the setting is read
        /// only once.
        /// </summary>
        private string SectionCaption
        {
            get
            {
                if (sectionCaption == null)
                {
                    sectionCaption = SettingsManager.GetSetting("TocHeaderSectionCaption", "Sections", "", ActiveLanguage); ;
                }

                return sectionCaption;
            }
        }

        /// <summary>
        /// Read live from the TextPag box, so edits made in the dialog are picked up; a blank value
        /// suppresses the page caption in InsertPageOrSectionCaption.
        /// </summary>
        private string PageCaption
        {
            get
            {
                return TextPag.Text;
            }
        }
        /// <summary>
        /// Lazily takes the active document language the first time it is needed and reuses it for
        /// every localized setting lookup afterwards.
        /// </summary>
        private MsoLanguageID ActiveLanguage
        {
            get
            {
                if (activeLanguage == MsoLanguageID.msoLanguageIDNone)
                {
                    activeLanguage = MLanguageUtil.ActiveDocumentLanguage;
                }

                return activeLanguage;
            }
        }

        #endregion Properties

        #region Constructor

        public TableOfContents()
        {
            InitializeComponent();

            // With style separators in use, run-in headings cannot be offered; the same condition
            // forces the check box off further down.
            if (Run_in_Headings_WPF.IsUsingStyleSeparators)
            {
                UseRunInHeadings.IsEnabled = false;
            }

            PopulatePageNumberingCb();
            ReadTocStylesProperties();

            // Must be filled before Restore_TOCLevel_Buttons, which indexes this list for levels 1
            // to 9.
            tocLevelButtons = new List<ToggleButton>() { TOCLevel1, TOCLevel2, TOCLevel3, TOCLevel4, TOCLevel5, TOCLevel6, TOCLevel7, TOCLevel8, TOCLevel9 };

            Restore_TOCLevel_Buttons(SelectedTocStyleSwitchType);
            RestoreTOCLevelsGroupButtons();

            ListBoxTOCProperty.SelectedIndex = 0;

            // Title and page caption come from language-specific settings, falling back to
            // localized resources when a setting is missing.
            TitleTB.Text = SettingsManager.GetSetting(
                "TOCDefaultTitle",
                "Sections",
                MLanguageUtil.GetResource(MLanguageResourceEnum.TOCTitle),
                ActiveLanguage
            );

            TextPag.Text = SettingsManager.GetSetting(
                "TocHeaderPageCaption",
                "Sections",
                MLanguageUtil.GetResource(MLanguageResourceEnum.TOCPage),
                ActiveLanguage
            );

            // A false TOCShowExtOpts setting hides the whole options tab; the controls on it still
            // exist and keep their defaults.
            if (!SettingsManager.GetSettingAsBool("TOCShowExtOpts", "Sections", true))
            {
                OptionsTabItem.Visibility = System.Windows.Visibility.Collapsed;
            }

            // Levels 1 to 9 are listed, so index = level - 1. A setting outside 1..9 falls back to
            // index 1, which is level 2. For example, 4 selects index 3 ("4"), while 0 or 12
            // select "2".
            int defaultOutlineLevel = SettingsManager.GetSettingAsInt("TOCDefaultMaxOutlineLevel", "Sections", 2);
            for (int i = 1; i <= 9; i++)
            {
                OutlineLevels.Items.Add(i);
            }
            OutlineLevels.SelectedIndex = (defaultOutlineLevel < 10 && defaultOutlineLevel > 0) ? defaultOutlineLevel - 1 : 1;

            TabLeaders.Add(TabLeader1);
            TabLeaders.Add(TabLeader2);
            TabLeaders.Add(TabLeader3);
            TabLeaders.Add(TabLeader4);
            TabLeaders.Add(TabLeader5);
            TabLeaders.Add(TabLeader6);
            TabLeaders.Add(TabLeader7);
            TabLeaders.Add(TabLeader8);
            TabLeaders.Add(TabLeader9);

            SameTabLeader.IsChecked = true;

            // One shared source list pairs each leader value (Key) with its display name (Value),
            // so SelectedValue on each combo is the integer leader value.
            List<KeyValuePair<int, string>> source = new List<KeyValuePair<int, string>>();
            for (int i = 0; i < tabType.Length; i++)
            {
                source.Add(new KeyValuePair<int, string>(tabTypeValues[i], tabType[i]));
            }
            foreach (ComboBox tabLeader in TabLeaders)
            {
                tabLeader.ItemsSource = source;
                tabLeader.DisplayMemberPath = "Value";
                tabLeader.SelectedValuePath = "Key";
                // The default leader is used only if it is one of tabTypeValues; otherwise value 1
                // is selected.
                int defaultTabLeader = SettingsManager.GetSettingAsInt("TOCDefaultTabLeader", "Sections", 1);
                if (tabTypeValues.Contains(defaultTabLeader))
                {
                    tabLeader.SelectedValue = defaultTabLeader;
                }
                else
                {
                    tabLeader.SelectedValue = 1;
                }
            }

            bool includeTCFields = SettingsManager.GetSettingAsBool("TOCDefaultIncludeTCFields", "Sections", false);

            // TC fields are included by default only when the setting asks for them and style
            // separators are not in use.
            UseRunInHeadings.IsChecked = includeTCFields && !Run_in_Headings_WPF.IsUsingStyleSeparators;

            Position.ItemsSource = positions;
            Position.SelectedIndex = 0;
            // Default location 0, 1 or 2 picks that item; anything else keeps the first. This runs
            // before RemoveInsertAtCursorPositionIfNeeded so that method can redirect an
            // InsertAtCursor choice.
            int defaultLocation = SettingsManager.GetSettingAsInt("TOCDefaultLocation", "Sections", 0);
            if (defaultLocation >= 0 && defaultLocation < 3)
            {
                Position.SelectedItem = Position.Items[defaultLocation];
            }
            else
            {
                Position.SelectedItem = Position.Items[0];
            }

            RemoveInsertAtCursorPositionIfNeeded();

            PageNumbers.Add(PageNum1);
            PageNumbers.Add(PageNum2);
            PageNumbers.Add(PageNum3);
            PageNumbers.Add(PageNum4);
            PageNumbers.Add(PageNum5);
            PageNumbers.Add(PageNum6);
            PageNumbers.Add(PageNum7);
            PageNumbers.Add(PageNum8);
            PageNumbers.Add(PageNum9);

            // Every level starts with page numbers. PageNum_RefreshEnabled then keeps the
            // unchecked levels in one contiguous block.
            PageNumbers.ForEach(btm => btm.IsChecked = true);

            for (int i = 0; i < 9; i++)
            {
                lists.Add(new List<string>());
            }

            // TOCIncludeStyles holds ';'-separated entries. If any entry contains '|', all entries
            // are split on '|', otherwise on ','. Part 1 is the style name and part 2 its level.
            // For example, "a|Title|1;a|Subtitle|2" adds "Title" to lists[0] and "Subtitle" to
            // lists[1]. Entries with fewer than three parts or a non-numeric level are skipped,
            // and the level must be 1 to 9 because it indexes lists.
            string styles = SettingsManager.GetSetting("TOCIncludeStyles", "Sections", defaultValue: null, MsoLanguageID.msoLanguageIDNone);

            if (styles != null)
            {
                string[] stylePairs = styles.Split(';');
                bool usingSeparator = stylePairs.Any(x => x.Contains("|"));

                foreach (string stylePair in stylePairs)
                {
                    string[] array = stylePair.Split(usingSeparator ? '|' : ',');
                    int level = 0;
                    if (array.Length > 2 && int.TryParse(array[2], out level))
                    {
                        lists[level - 1].Add(array[1].Trim());
                    }
                }
            }

            OutlineLevel.IsChecked = true;

            // Browse entry n corresponds to DOC.TablesOfContents[n + 1]; Update, Delete and GoTo
            // rely on that order.
            foreach (Field field in DOC.Fields)
            {
                if (field.Type == WdFieldType.wdFieldTOC)
                {
                    NrTOCs++;
                }
            }

            if (NrTOCs > 0)
            {
                for (int i = 1; i <= NrTOCs; i++)
                {
                    // Page and section are taken from the end of each table's range; the adjusted
                    // page number respects numbering restarts, so it matches the number printed on
                    // the page.
                    page = (int)DOC.TablesOfContents[i].Range.get_Information(WdInformation.wdActiveEndAdjustedPageNumber);
                    sec = (int)DOC.TablesOfContents[i].Range.get_Information(WdInformation.wdActiveEndSectionNumber);
                    string label = "Section " + sec.ToString() + " (Page " + page.ToString() + ")";
                    ListBoxItem lbi = new ListBoxItem { Content = label };
                    BrowseList.Items.Add(lbi);
                }
                BrowseList.SelectedItem = BrowseList.Items[0];
            }

            // The first option has an empty label and the value 9999999, meaning no line spacing
            // was chosen; SerializeData stores it as 3.
            LineSpacing.ItemsSource = new List<LineSpacingOption>()
            {
                new LineSpacingOption(string.Empty, (WdLineSpacing)9999999),
                new LineSpacingOption(LanguageManager.GetTranslation(354, "Single"), WdLineSpacing.wdLineSpaceSingle),
                new LineSpacingOption(LanguageManager.GetTranslation(614, "1.5 lines"), WdLineSpacing.wdLineSpace1pt5),
                new LineSpacingOption(LanguageManager.GetTranslation(355, "Double"), WdLineSpacing.wdLineSpaceDouble)
            };

            LineSpacing.SelectedItem = LineSpacing.Items[0];

            if (SettingsManager.GetSettingAsBool("TOCNoSpaceBetween", "Sections", false))
            {
                NoSpaceSameLevel.IsChecked = true;
            }

            // int.MinValue stands for "setting absent", which leaves the spacing at its field
            // default and the label untouched.
            int spaceBefore = SettingsManager.GetSettingAsInt("TOCSpaceBefore", "Sections", int.MinValue);
            if (spaceBefore != int.MinValue)
            {
                NumericUpDownBefore = spaceBefore;
                SpacingValue_Before.Text = NumericUpDownBefore.ToString() + " pt";
            }

            int spaceAfter = SettingsManager.GetSettingAsInt("TOCSpaceAfter", "Sections", int.MinValue);
            if (spaceAfter != int.MinValue)
            {
                NumericUpDownAfter = spaceAfter;
                SpacingValue_After.Text = NumericUpDownAfter.ToString() + " pt";
            }

            // The second-page title box stays disabled unless the setting supplies text or
            // ReadTitlesFromCC finds a second-page title.
            string title2Text = SettingsManager.GetSetting("TOCDefaultTitleP2", "Sections", null, MLanguageUtil.ActiveDocumentLanguage);
            if (title2Text == null)
            {
                TitleP2TB.IsEnabled = false;
            }
            else
            {
                TitleP2TB.Text = title2Text;
            }

            // The first bookmark named "TOC_..." that contains the selection marks an existing
            // table. Titles are read before styles, and the break keeps later matching bookmarks
            // from overwriting the values. Position is locked because that table already has a
            // place in the document.
            Range selectionRange = ThisAddIn.Instance.Application.Selection.Range;
            foreach (Bookmark bookmark in DOC.Bookmarks)
            {
                if (bookmark.Name.IndexOf("TOC_") == 0 && selectionRange.InRange(bookmark.Range))
                {
                    currentTocBookmark = bookmark;
                    ReadTitlesFromCC(bookmark);
                    ReadStylesFromTocField(bookmark);
                    Position.IsEnabled = false;
                    break;
                }
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// When the cursor is at the very start or end of the main text, "insert at cursor"
        /// duplicates "insert at beginning" or "insert at end", so that entry is removed from the
        /// list behind the Position combo. If it was the selected choice, the matching beginning or
        /// end choice takes its place. Elsewhere the list is left as it is.
        /// </summary>
        private void RemoveInsertAtCursorPositionIfNeeded()
        {
            Range range = ThisAddIn.Instance.Application.Selection.Range;

            var currentPositionValue = Position.SelectedValue as PositionEnum?;

            if (Position.ItemsSource is List<KeyValuePair<PositionEnum, string>> cmbPositions)
            {
                var insertAtCursorLocation = cmbPositions.Where(x => x.Key == PositionEnum.InsertAtCursor);
                if (insertAtCursorLocation.Any())
                {
                    if (IsRangeTheStartOfTheDocment(range))
                    {
                        cmbPositions.Remove(insertAtCursorLocation.First());

                        if (currentPositionValue == PositionEnum.InsertAtCursor)
                        {
                            Position.SelectedValue = PositionEnum.InsertAtBeginning;
                        }
                    }
                    else if (IsRangeTheEndOfTheDocment(range))

                    {
                        cmbPositions.Remove(insertAtCursorLocation.First());

                        if (currentPositionValue == PositionEnum.InsertAtCursor)
                        {
                            Position.SelectedValue = PositionEnum.InsertAtEnd;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reports whether the TOC 1 style differs from the level-1 settings. The right indent
        /// setting is in inches and is compared after conversion to points. A space-before or
        /// space-after setting of 12 is never counted as a difference. For example,
        /// TOCLevel1SpaceBefore = 6 on a style with 0 pt gives true, while 12 gives false whatever
        /// the style holds. Later checks are skipped once res is true.
        /// </summary>
        private bool HasToc1SettingsDifferences(Style toc1)
        {
            var rightIndent = SettingsManager.GetSettingAsFloat("TOCRightIndent", "Sections", float.MinValue);
            var spaceBefore = SettingsManager.GetSettingAsInt("TOCLevel1SpaceBefore", "Sections", -1);
            var spaceAfter = SettingsManager.GetSettingAsInt("TOCLevel1SpaceAfter", "Sections", -1);
            var res = false;

            if (rightIndent != float.MinValue && toc1.ParagraphFormat.RightIndent != app.InchesToPoints(rightIndent))
            {
                res = true;
            }

            if (!res && spaceBefore != -1)
            {
                res = toc1.ParagraphFormat.SpaceBefore != spaceBefore && spaceBefore != 12;
            }

            if (!res && spaceAfter != -1)
            {
                res = toc1.ParagraphFormat.SpaceAfter != spaceAfter && spaceAfter != 12;
            }

            return res;
        }

        /// <summary>
        /// Shows the last right-aligned tab stop of the given TOC style, in inches to one decimal.
        /// Without one, it shows the usable width of the first section: an 8.5-inch page with
        /// 1-inch margins gives 612 - 72 - 72 = 468 points, shown as "6.5". The shown text is
        /// stored as initialRightTab.
        /// </summary>
        private void PopulateRightTab(Style tocStyle)
        {
            var rightTabPos = tocStyle.ParagraphFormat.TabStops
                .Cast<TabStop>()
                .Where(x => x.Alignment == WdTabAlignment.wdAlignTabRight)
                .LastOrDefault();

            if (rightTabPos != null)
            {
                var pos = DOC.Application.PointsToInches(rightTabPos.Position);
                RightTab.Text = pos.ToString("F1");
            }
            else
            {
                var pageSetup = DOC.Sections.First.PageSetup;
                RightTab.Text = DOC.Application.PointsToInches(pageSetup.PageWidth - pageSetup.LeftMargin - pageSetup.RightMargin).ToString("F1");
            }

            initialRightTab = RightTab.Text;
        }

        /// <summary>
        /// Offers the three page-numbering modes, with the translated label as display text and the
        /// enum as value. The stored integer setting is cast straight to TOCPageNumbering,
        /// defaulting to SKIP_FIRST_PAGE.
        /// </summary>
        private void PopulatePageNumberingCb()
        {
            var options = new List<KeyValuePair<string, TOCPageNumbering>>();

            options.Add(new KeyValuePair<string, TOCPageNumbering>(LanguageManager.GetTranslation(451, "Every Page"), TOCPageNumbering.EVERY_PAGE));
            options.Add(new KeyValuePair<string, TOCPageNumbering>(LanguageManager.GetTranslation(580, "Skip First Page"), TOCPageNumbering.SKIP_FIRST_PAGE));
            options.Add(new KeyValuePair<string, TOCPageNumbering>(LanguageManager.GetTranslation(1053, "Do Not Insert Page Numbering"), TOCPageNumbering.NONE));

            PageNumberingCb.ItemsSource = options;
            PageNumberingCb.DisplayMemberPath = "Key";
            PageNumberingCb.SelectedValuePath = "Value";
            PageNumberingCb.SelectedValue = (TOCPageNumbering)SettingsManager.GetSettingAsInt("TOCFirstPageHasPageNumber", "Sections", (int)TOCPageNumbering.SKIP_FIRST_PAGE);
        }

        /// <summary>
        /// Rebuilds lists from the \t switch of each TOC field inside the bookmark; the quoted
        /// argument alternates style name and level, split on the international list separator. A
        /// backslash before a separator escapes it: a piece ending in "\" loses the backslash and
        /// is joined to the next piece. With "," as separator, "Heading\, A,1,Title,2" gives
        /// "Heading, A"→level 1 and "Title"→level 2. A trailing unpaired name is dropped, and each
        /// TOC field found resets lists, so the last one wins.
        /// </summary>
        private void ReadStylesFromTocField(Bookmark bookmark)
        {
            if (bookmark is null) return;

            foreach (Field field in bookmark.Range.Fields)
            {
                if (field.Type == WdFieldType.wdFieldTOC)
                {
                    lists = new List<List<string>>();
                    for (int i = 0; i < 9; i++)
                    {
                        lists.Add(new List<string>());
                    }

                    string code = field.Code.Text;
                    int tStartIdx = code.IndexOf(@"\t");
                    if (tStartIdx < 0) tStartIdx = code.IndexOf(@"\T"); // for some reason, Word won't complain and accept \T, also, it will maintain the switch on TOC update
                    if (tStartIdx >= 0)
                    {
                        // Offsets found in the substrings are relative, so tStartIdx and quote1 +
                        // 1 are added back to get positions in the full code text.
                        int quote1 = code.Substring(tStartIdx).IndexOf("\"") + tStartIdx;

                        if (quote1 >= 0)
                        {
                            int quote2 = code.Substring(quote1 + 1).IndexOf("\"") + quote1 + 1;
                            if (quote2 >= 0)
                            {
                                var parts = code.Substring(quote1 + 1, quote2 - quote1 - 1).Split(new[] { ThisAddIn.InternationalWdListSeparator }, StringSplitOptions.RemoveEmptyEntries);
                                List<string> wdListSeparatorJoinedParts = new List<string>();
                                for (int i = 0; i < parts.Length; i++)
                                {
                                    var elements = new List<string>();
                                    elements.Add(parts[i]);
                                    while (parts[i].EndsWith("\\") && i < parts.Length - 1)
                                    {
                                        elements[elements.Count - 1] = elements[elements.Count - 1].Substring(0, elements[elements.Count - 1].Length - 1);
                                        i++;
                                        elements.Add(parts[i]);
                                    }
                                    wdListSeparatorJoinedParts.Add(string.Join(ThisAddIn.InternationalWdListSeparator, elements));
                                }

                                // Pairs are read two at a time: the even index is the style name
                                // and the odd index the level, which must be 1 to 9 because it
                                // indexes lists.
                                for (int i = 0; i < wdListSeparatorJoinedParts.Count / 2; i++)
                                {
                                    if (int.TryParse(wdListSeparatorJoinedParts[2 * i + 1], out int level))
                                    {
                                        lists[level - 1].Add(wdListSeparatorJoinedParts[2 * i]);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Restores the title, second-page title, page caption, alignment and serialized options
        /// from the content controls of an existing table. When the bookmark text begins with a
        /// form feed, the table itself starts in the bookmark's second section, so that section's
        /// headers are searched. Controls are gathered from the bookmark body, the primary header
        /// and, if present, the first-page header.
        /// </summary>
        private void ReadTitlesFromCC(Bookmark bookmark)
        {
            if (bookmark != null)
            {
                int i = 1;
                if (bookmark.Range.Text.StartsWith("\f"))
                {
                    i = 2; //second section
                }

                List<ContentControl> ctrlRanges = bookmark.Range.ContentControls.Cast<ContentControl>().ToList();
                ctrlRanges.AddRange(bookmark.Range.Sections[i].Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.ContentControls.Cast<ContentControl>());

                if (bookmark.Range.Sections[i].Headers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].Exists)
                {
                    ctrlRanges.AddRange(bookmark.Range.Sections[i].Headers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.ContentControls.Cast<ContentControl>());
                }

                foreach (ContentControl ctrl in ctrlRanges)
                {
                    // A title control found in the primary header repeats on following pages, so
                    // its text also fills the second-page title.
                    if (ctrl.Title == TITLE_TAG)
                    {
                        TitleTB.Text = ctrl.Range.Text;

                        if (ctrl.Range.StoryType == WdStoryType.wdPrimaryHeaderStory)
                        {
                            TitleP2TB.Text = ctrl.Range.Text;
                            TitleP2TB.IsEnabled = true;
                        }

                        if (ctrl.Range.ParagraphFormat.Alignment == WdParagraphAlignment.wdAlignParagraphCenter)
                        {
                            TOCAlignmentCenter.IsChecked = true;
                        }

                        if (ctrl.Range.ParagraphFormat.Alignment == WdParagraphAlignment.wdAlignParagraphLeft)
                        {
                            TOCAlignmentLeft.IsChecked = true;
                        }

                        // The title control's Tag carries the serialized options. If it cannot be
                        // parsed, the values set so far are kept and the rest stay at their
                        // defaults.
                        try
                        {
                            ReadSerializedData(ctrl.Tag);
                        }
                        catch (Exception)
                        {
                            // Only restore what we can
                        }
                    }

                    if (ctrl.Tag == PAGE_TITLE_TAG)
                    {
                        TextPag.Text = ctrl.Range.Text;
                    }

                    if (ctrl.Title == SECOND_PAGE_TITLE_TAG)
                    {
                        TitleP2TB.Text = ctrl.Range.Text;
                        TitleP2TB.IsEnabled = true;
                    }

                }
            }
        }

        /// <summary>
        /// Replays options saved by SerializeData into the controls. The serializer starts with the
        /// current page-numbering choice, and whatever it holds after Deserialize is written back
        /// to the combo at the end. Tab leaders are stored as indexes into tabType and applied
        /// through the combo text.
        /// </summary>
        private void ReadSerializedData(string serializedData)
        {
            TOCSerializer serial = new TOCSerializer()
            {
                PageNumbering = (TOCPageNumbering)PageNumberingCb.SelectedValue
            };
            serial.Deserialize(serializedData);
            SameTabLeader.IsChecked = serial.SameTabLeader;

            TabLeader1.Text = tabType[serial.TabLeaders[0]];
            TabLeader2.Text = tabType[serial.TabLeaders[1]];
            TabLeader3.Text = tabType[serial.TabLeaders[2]];
            TabLeader4.Text = tabType[serial.TabLeaders[3]];
            TabLeader5.Text = tabType[serial.TabLeaders[4]];
            TabLeader6.Text = tabType[serial.TabLeaders[5]];
            TabLeader7.Text = tabType[serial.TabLeaders[6]];
            TabLeader8.Text = tabType[serial.TabLeaders[7]];
            TabLeader9.Text = tabType[serial.TabLeaders[8]];

            PageNum1.IsChecked = serial.IncludePageNumber[0];
            PageNum2.IsChecked = serial.IncludePageNumber[1];
            PageNum3.IsChecked = serial.IncludePageNumber[2];
            PageNum4.IsChecked = serial.IncludePageNumber[3];
            PageNum5.IsChecked = serial.IncludePageNumber[4];
            PageNum6.IsChecked = serial.IncludePageNumber[5];
            PageNum7.IsChecked = serial.IncludePageNumber[6];
            PageNum8.IsChecked = serial.IncludePageNumber[7];
            PageNum9.IsChecked = serial.IncludePageNumber[8];
            OutlineLevel.IsChecked = serial.OutlineLevels > 0;
            OutlineLevels.Text = serial.OutlineLevels.ToString();
            PreservedLineBreaks.IsChecked = serial.PreserLineBreaks;
            ExcludeSectionBreaks.IsChecked = serial.ExcludeSectionBreaks;
            AddendaTable.IsChecked = serial.AddendaTable;
            UseRunInHeadings.IsChecked = serial.RunInHeadings;

            // Codes 0 to 3 mirror SerializeData; any other code leaves the current line-spacing
            // selection unchanged.
            switch (serial.LineSpacing)
            {
                case 0:
                    LineSpacing.SelectedValue = WdLineSpacing.wdLineSpaceSingle;
                    break;
                case 1:
                    LineSpacing.SelectedValue = WdLineSpacing.wdLineSpace1pt5;
                    break;
                case 2:
                    LineSpacing.SelectedValue = WdLineSpacing.wdLineSpaceDouble;
                    break;
                case 3:
                    LineSpacing.SelectedValue = (WdLineSpacing)9999999;
                    break;
            }

            Two_Columns.IsChecked = serial.TwoColumn;
            Centered.IsChecked = serial.Toc1Centered;

            NoSpaceSameLevel.IsChecked = serial.NoSpaceBetweenEntriesOfSameLevel;

            // Setting the value one lower and calling the Up handler lands on the saved value and
            // refreshes the "N pt" label; for example, 6 becomes 5 and then 6 again, shown as "6
            // pt". The changed flags that the Up handlers set are cleared just after.
            NumericUpDownAfter = serial.AfterEachLevel - 1;
            Spacing_After_Up(null, null);
            NumericUpDownBefore = serial.BeforeEachLevel - 1;
            Spacing_Before_Up(null, null);

            // The right tab is stored in tenths of an inch, so 65 is shown as "6.5".
            RightTab.Text = (serial.RightTab / 10.0).ToString("F1");

            spaceAfterChanged = false;
            spaceBeforeChanged = false;

            PageNumberingCb.SelectedValue = serial.PageNumbering;
            Refresh_Commands();
        }

        /// <summary>
        /// Describes which levels have a switch type on. Runs of four or more consecutive levels
        /// are collapsed to "i-end", shorter runs list each level, and all nine levels give "All
        /// Levels". For example, levels 1-5 and 7 give "1-5 7 \n", levels 2-4 give "2 3 4 \n", and
        /// none gives "\n". Setting i = end lets the loop's increment move past the run, to a level
        /// that is known to be off.
        /// </summary>
        private string History(TocStyleSwitchType switchType)
        {
            string result = "";
            for (int i = 1; i <= 9; i++)
            {
                if (tocStyleSwitches[switchType, i])
                {
                    int end = i;
                    ++end;
                    while (end <= 9 && tocStyleSwitches[switchType, end])
                    {
                        ++end;
                    }
                    --end;

                    if (i == 1 && end == 9)
                    {
                        result += "All Levels";
                        break;
                    }

                    if (end > i + 2)
                    {
                        result += i.ToString() + "-" + Convert.ToString(end, 10) + " ";
                        i = end;
                    }
                    else
                    {
                        result += i.ToString() + " ";
                    }
                }
            }
            return result + "\n";
        }

        /// <summary>
        /// Makes the nine toggles show the flags of the given switch type; it must run after
        /// tocLevelButtons is filled.
        /// </summary>
        private void Restore_TOCLevel_Buttons(TocStyleSwitchType switchType)
        {
            for (int i = 1; i <= 9; i++)
            {
                tocLevelButtons[i - 1].IsChecked = tocStyleSwitches[switchType, i];
            }
        }

        /// <summary>
        /// Rebuilds the summary label with one block per switch type that has at least one level
        /// on; a bare "\n" from History means no levels. Content is an object, so += concatenates
        /// it as a string.
        /// </summary>
        private void Refresh_Commands()
        {
            string HB = History(TocStyleSwitchType.Bold);
            string HA = History(TocStyleSwitchType.AllCaps);
            string HS = History(TocStyleSwitchType.Space12Before);
            string HE = History(TocStyleSwitchType.Space12After);

            Commands.Content = "";
            if (HB != "\n") Commands.Content += "Bold\nTOC " + HB;
            if (HA != "\n") Commands.Content += "All Caps\nTOC " + HA;
            if (HS != "\n") Commands.Content += "Space Before\nTOC " + HS;
            if (HE != "\n") Commands.Content += "Space After\nTOC " + HE;
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string Text = TitleTB.Text;
        }

        /// <summary>
        /// The button's TabIndex is used as the TOC level, 1 to 9. When outline levels are on and
        /// reach this level, "Heading N" is offered as well. The style dialog works on a copy, so
        /// cancelling leaves lists[level - 1] unchanged; only an accepted dialog replaces it.
        /// </summary>
        private void Level_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Button bt)
            {
                int buttonNumber = bt.TabIndex;

                int? headingStylesLevel = null;

                if (OutlineLevel.IsChecked == true && int.Parse(OutlineLevels.Text) >= buttonNumber)
                {
                    headingStylesLevel = buttonNumber;
                }

                List<string> levelItems = new List<string>(lists[buttonNumber - 1]);

                if (headingStylesLevel.HasValue && !levelItems.Contains($"Heading {headingStylesLevel}"))
                {
                    levelItems.Add($"Heading {headingStylesLevel}");
                }

                TableOfContentsStyles tst = new TableOfContentsStyles(levelItems, buttonNumber, headingStylesLevel);

                if (tst.ShowDialog() == true)
                {
                    lists[buttonNumber - 1] = tst.GetSelectedStyles();
                }
            }
        }

        /// <summary>
        /// True when the range is in the main text, starts within the first 5 character positions,
        /// and the text before it reads back as null. Headers, footers and other stories always
        /// give false.
        /// </summary>
        private bool IsRangeTheStartOfTheDocment(Range range)
        {
            if (range != null)
            {
                var pageLengthInLines = 5;
             
                if (range.StoryType == WdStoryType.wdMainTextStory && range.Start <= pageLengthInLines)
                {
                    if (range.Document.Range(0, range.Start).Text == null)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// True when the range starts within 5 characters of the end of the main text and what
        /// follows is null or only a paragraph mark ("\r" or "\r\n").
        /// </summary>
        private bool IsRangeTheEndOfTheDocment(Range range)
        {
            if (range != null)
            {
                var pageLengthInLines = 5;

                if (range.StoryType == WdStoryType.wdMainTextStory && range.Start >= range.Document.Content.End - pageLengthInLines)
                {
                    var rangeText = range.Document.Range(range.Start, range.Document.Content.End).Text;
                    if (rangeText == null || rangeText == "\r\n" || rangeText == "\r")
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Looks back 1 to 5 characters and returns, at the first offset whose text is not null,
        /// whether that text is exactly a form feed. Normally this is decided at offset 1, the
        /// single preceding character. It gives false at the document start and outside the main
        /// text.
        /// </summary>
        private bool IsPreviousCharacterSectionBreak(Range range)
        {
            if (range != null)
            {
                int pageLengthInLines = 5;

                if (range.StoryType == WdStoryType.wdMainTextStory)
                {
                    for (int i = 1; i <= pageLengthInLines; i++)
                    {
                        if (range.Start >= i)
                        {
                            var rangeText = range.Document.Range(range.Start - i, range.Start).Text;
                            if (rangeText != null)
                            {
                                return rangeText == "\f";
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Turns the unchecked page-number boxes into a \n switch on the TOC field. start is the
        /// first unchecked level (1-based), and end is the zero-based index of the next checked
        /// box, which equals the 1-based level just before it. For example, with 3 and 4 unchecked
        /// and 5 checked the switch is "\n 3-4"; with 7 to 9 unchecked end stays 0 and becomes 9,
        /// giving "\n 7-9". Only the first unchecked run is encoded.
        /// </summary>
        private void RemovePageNumberingForLevels(Microsoft.Office.Interop.Word.TableOfContents toc)
        {
            int start = 0, end = 0;
            foreach (var cb in PageNumbers)
            {
                if (cb.IsChecked == false)
                {
                    if (start == 0 && end == 0)
                    {
                        start = PageNumbers.IndexOf(cb) + 1;
                    }
                }
                else
                {
                    if (start > 0 && end == 0)
                    {
                        end = PageNumbers.IndexOf(cb);
                    }
                }
            }

            if (end == 0 && start > 0)
            {
                end = 9;
            }

            if (start > 0)
            {
                foreach (Field field in toc.Range.Fields)
                {
                    if (field.Type == WdFieldType.wdFieldTOC)
                    {
                        field.Code.Text += string.Format(" \\n {0}-{1}", start, end);
                        NrTOCs++;
                    }
                }
            }
        }

        /// <summary>
        /// True when the user changed this level's flag for this switch type compared with the
        /// switches first read.
        /// </summary>
        private bool HasTocSwitchChanged(TocStyleSwitchType switchType, int level)
        {
            return tocStyleSwitches[switchType, level] != originalTocStyleSwitches[switchType, level];
        }

        /// <summary>
        /// Adds a caption paragraph above the entries holding the section caption on the left and
        /// the page caption right-aligned by a tab; nothing is added when both are blank. With
        /// insertBefore the new paragraph goes before endRange, which then includes it. Otherwise
        /// it goes after, and endRange moves to that next paragraph.
        /// </summary>
        private void InsertPageOrSectionCaption(Document doc, Range endRange, bool insertBefore = true)
        {
            if (!string.IsNullOrWhiteSpace(SectionCaption) || !string.IsNullOrWhiteSpace(PageCaption))
            {

                if (insertBefore)
                {
                    endRange.InsertParagraphBefore();
                }
                else
                {
                    endRange.InsertParagraphAfter();
                    endRange = endRange.Paragraphs[1].Next().Range;
                }

                if (!string.IsNullOrWhiteSpace(PageCaption))
                {
                    // The page caption starts with a tab so it can be pushed to the right tab
                    // stop. The content control tagged PAGE_TITLE_TAG covers the text without the
                    // surrounding tab characters, so ReadTitlesFromCC reads back only the caption.
                    endRange.Paragraphs[1].Range.Text = "\t" + TextPag.Text + (insertBefore ? Environment.NewLine : "");
                    doc.ContentControls.Add(WdContentControlType.wdContentControlRichText, TrimTabCharacter(endRange.Paragraphs[1].Range)).Tag = PAGE_TITLE_TAG;
                }

                if (!string.IsNullOrWhiteSpace(SectionCaption))
                {
                    // The section caption goes into a content control at the start of the same
                    // paragraph, to the left of the tab.
                    var sectionCaptionRange = endRange.Paragraphs[1].Range;
                    sectionCaptionRange.Collapse(WdCollapseDirection.wdCollapseStart);
                    doc.ContentControls.Add(WdContentControlType.wdContentControlRichText, sectionCaptionRange).Range.Text = SectionCaption;
                }

                // A TocHeaderStyle name from the settings is tried first. If applying it throws,
                // or no name is set, a default style is obtained; failing that, Normal with bold
                // 10 pt is used.
                string tocHeaderStyle = SettingsManager.GetSetting("TocHeaderStyle", "Styles", null);

                if (tocHeaderStyle != null)
                {
                    try
                    {
                        endRange.Paragraphs[1].set_Style(tocHeaderStyle);
                    }
                    catch
                    {
                        Style styleObj = SettingsManager.GetOrCreateDefaultStyle("TocHeaderStyle", WdStyleType.wdStyleTypeParagraphOnly, showStyleDefinition: true);

                        if (styleObj != null)
                        {
                            endRange.Paragraphs[1].set_Style(styleObj);
                        }
                        else
                        {
                            endRange.Paragraphs[1].set_Style(Utils.GetLocalizedStyleNameFromBuiltInStyle(WdBuiltinStyle.wdStyleNormal));
                            endRange.Paragraphs[1].Range.Font.Bold = 1;
                            endRange.Paragraphs[1].Range.Font.Size = 10;
                        }
                    }

                }
                else
                {
                    Style styleObj = SettingsManager.GetOrCreateDefaultStyle("TocHeaderStyle", WdStyleType.wdStyleTypeParagraphOnly, showStyleDefinition: true);

                    if (styleObj != null)
                    {
                        endRange.Paragraphs[1].set_Style(styleObj);
                    }
                    else
                    {
                        endRange.Paragraphs[1].set_Style(Utils.GetLocalizedStyleNameFromBuiltInStyle(WdBuiltinStyle.wdStyleNormal));
                        endRange.Paragraphs[1].Range.Font.Bold = 1;
                        endRange.Paragraphs[1].Range.Font.Size = 10;
                    }
                }

                // Only in print layout are the paragraph's tabs replaced by one right tab at
                // tabPositionPoints, with spaces as leader.
                if (!string.IsNullOrWhiteSpace(PageCaption) && ThisAddIn.Instance.Application.ActiveWindow.View.Type == WdViewType.wdPrintView)
                {
                    endRange.Paragraphs[1].Range.ParagraphFormat.TabStops.ClearAll(); // remove all tabs set previously
                    endRange.Paragraphs[1].Range.ParagraphFormat.TabStops.Add(tabPositionPoints, WdAlignmentTabAlignment.wdRight, WdTabLeader.wdTabLeaderSpaces);
                }
            }
        }

        /// <summary>
        /// Unlinks the primary, first-page and even-page headers and footers from the previous
        /// section. Each one gets its own try so a failure is logged without stopping the others.
        /// With empty set, all six are also cleared of text.
        /// </summary>
        private void DisableLinkToPrevious(Section section, bool empty = false)
        {
            try
            {
                section.Footers[WdHeaderFooterIndex.wdHeaderFooterPrimary].LinkToPrevious = false;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }

            try
            {
                section.Footers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].LinkToPrevious = false;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }

            try
            {
                section.Footers[WdHeaderFooterIndex.wdHeaderFooterEvenPages].LinkToPrevious = false;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }

            try
            {
                section.Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].LinkToPrevious = false;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }

            try
            {
                section.Headers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].LinkToPrevious = false;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }

            try
            {
                section.Headers[WdHeaderFooterIndex.wdHeaderFooterEvenPages].LinkToPrevious = false;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }

            if (empty)
            {
                section.Footers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Text = "";
                section.Footers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.Text = "";
                section.Footers[WdHeaderFooterIndex.wdHeaderFooterEvenPages].Range.Text = "";
                section.Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Text = "";
                section.Headers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.Text = "";
                section.Headers[WdHeaderFooterIndex.wdHeaderFooterEvenPages].Range.Text = "";
            }
        }

        /// <summary>
        /// Returns every bookmark in DOC whose range begins at character 0; the list is empty when
        /// none does.
        /// </summary>
        public static List<Bookmark> GetBookmarksStartingAt0(Document DOC)
        {
            var VSTO = Globals.Factory.GetVstoObject(DOC);
            var bookmarks = new List<Bookmark>();
            foreach (Bookmark bookmark in DOC.Bookmarks)
            {
                if (bookmark.Range.Start == 0)
                {
                    bookmarks.Add(bookmark);
                }
            }
            return bookmarks;
        }

        /// <summary>
        /// Shrinks the given range in place by one tab character at the end and one at the start,
        /// and returns that same range; text without edge tabs is returned unchanged.
        /// </summary>
        private Range TrimTabCharacter(Range range)
        {
            if (range.Text.Length > 0)
            {
                var startRange = range.Duplicate;
                startRange.Collapse(WdCollapseDirection.wdCollapseEnd);
                startRange.MoveStart(WdUnits.wdCharacter, -1);
                if (startRange.Text == "\t") // Trim tab character at the end
                {
                    range.MoveEnd(WdUnits.wdCharacter, -1);
                }
                var endRange = range.Duplicate;
                endRange.Collapse(WdCollapseDirection.wdCollapseStart);
                endRange.MoveEnd(WdUnits.wdCharacter, 1);
                if (endRange.Text == "\t") // Trim tab character at the start
                {
                    range.MoveStart(WdUnits.wdCharacter, 1);
                }
            }
            return range;
        }

        /// <summary>
        /// Re-creates the current TOC bookmark under a new name over the same span. Start and end
        /// are read before Delete because the old bookmark cannot be read afterwards. Without a
        /// current bookmark nothing happens.
        /// </summary>
        private void ReplaceCurrentBookMark(string bookMarkName)
        {
            if (currentTocBookmark != null)
            {
                int start = currentTocBookmark.Range.Start;
                int end = currentTocBookmark.Range.End;
                currentTocBookmark.Delete();
                var doc = ThisAddIn.Instance.Application.ActiveDocument;
                doc.Bookmarks.Add(bookMarkName, doc.Range(start, end));
            }
        }

        /// <summary>
        /// Removes a \o or \O switch and its optional quoted argument of one to three characters
        /// from field code. For example, TOC \o "1-3" \h becomes TOC  \h.
        /// </summary>
        private string RemoveOutlineLevelsCode(string code)
        {
            return Regex.Replace(code, @"\\[Oo](\s*""" + @".{1,3}""" + @")?", "");
        }

        /// <summary>
        /// Numbers a run of sections (the table's own pages) and restarts numbering at 1 in the
        /// section right after them, whose six headers and footers are also unlinked. Only the
        /// first section of the run restarts its own numbering. Screen updating is off during the
        /// loop and turned back on afterwards even if a section fails, since errors are caught and
        /// logged.
        /// </summary>
        private void AddRomanPageNumbering(Sections sections, bool includeFirstPageNumbering, bool removePageNumbering)
        {
            var firstSection = true;
            var lastSection = sections.Last.Range.Next(WdUnits.wdSection);
            if (lastSection != null)
            {
                lastSection.Sections[1].Footers[WdHeaderFooterIndex.wdHeaderFooterPrimary].LinkToPrevious = false;
                lastSection.Sections[1].Footers[WdHeaderFooterIndex.wdHeaderFooterPrimary].PageNumbers.RestartNumberingAtSection = true;
                lastSection.Sections[1].Footers[WdHeaderFooterIndex.wdHeaderFooterPrimary].PageNumbers.StartingNumber = 1;
                lastSection.Sections[1].Footers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].LinkToPrevious = false;
                lastSection.Sections[1].Footers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].PageNumbers.RestartNumberingAtSection = true;
                lastSection.Sections[1].Footers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].PageNumbers.StartingNumber = 1;
                lastSection.Sections[1].Footers[WdHeaderFooterIndex.wdHeaderFooterEvenPages].LinkToPrevious = false;
                lastSection.Sections[1].Footers[WdHeaderFooterIndex.wdHeaderFooterEvenPages].PageNumbers.RestartNumberingAtSection = true;
                lastSection.Sections[1].Footers[WdHeaderFooterIndex.wdHeaderFooterEvenPages].PageNumbers.StartingNumber = 1;

                lastSection.Sections[1].Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].LinkToPrevious = false;
                lastSection.Sections[1].Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].PageNumbers.RestartNumberingAtSection = true;
                lastSection.Sections[1].Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].PageNumbers.StartingNumber = 1;
                lastSection.Sections[1].Headers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].LinkToPrevious = false;
                lastSection.Sections[1].Headers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].PageNumbers.RestartNumberingAtSection = true;
                lastSection.Sections[1].Headers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].PageNumbers.StartingNumber = 1;
                lastSection.Sections[1].Headers[WdHeaderFooterIndex.wdHeaderFooterEvenPages].LinkToPrevious = false;
                lastSection.Sections[1].Headers[WdHeaderFooterIndex.wdHeaderFooterEvenPages].PageNumbers.RestartNumberingAtSection = true;
                lastSection.Sections[1].Headers[WdHeaderFooterIndex.wdHeaderFooterEvenPages].PageNumbers.StartingNumber = 1;
            }

            ThisAddIn.Instance.Application.ScreenUpdating = false;
            if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
            {
                Logger.Log("Disabled Screen Updating (Table_Of_Contents.xaml.cs > AddRomanPageNumbering)");
            }

            try
            {
                foreach (Section section in sections)
                {
                    AddRomanPageNumbering(section, includeFirstPageNumbering, firstSection, removePageNumbering);
                    firstSection = false;
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }

            ThisAddIn.Instance.Application.ScreenUpdating = true;
            if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
            {
                Logger.Log("Enabled Screen Updating (Table_Of_Contents.xaml.cs > AddRomanPageNumbering)");
            }
        }

        /// <summary>
        /// Rewrites the primary footer's page number for one section. When restartNumbering is set,
        /// the primary and first-page headers and footers are unlinked and restart at 1. If the
        /// first page is included and already has its own footer, it gets a copy of the primary
        /// footer. If not, the section is switched to a different first page, given a copy of the
        /// footer if it has none, and that copy's page number is removed.
        /// </summary>
        private void AddRomanPageNumbering(
            Section section,
            bool includeFirstPage = true,
            bool restartNumbering = false,
            bool removePageNumbering = false
        )
        {
            if (restartNumbering)
            {
                section.Footers[WdHeaderFooterIndex.wdHeaderFooterPrimary].LinkToPrevious = false;
                section.Footers[WdHeaderFooterIndex.wdHeaderFooterPrimary].PageNumbers.RestartNumberingAtSection = true;
                section.Footers[WdHeaderFooterIndex.wdHeaderFooterPrimary].PageNumbers.StartingNumber = 1;
                section.Footers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].LinkToPrevious = false;
                section.Footers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].PageNumbers.RestartNumberingAtSection = true;
                section.Footers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].PageNumbers.StartingNumber = 1;

                section.Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].LinkToPrevious = false;
                section.Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].PageNumbers.RestartNumberingAtSection = true;
                section.Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].PageNumbers.StartingNumber = 1;
                section.Headers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].LinkToPrevious = false;
                section.Headers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].PageNumbers.RestartNumberingAtSection = true;
                section.Headers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].PageNumbers.StartingNumber = 1;
            }

            HeaderFooter footer = section.Footers[WdHeaderFooterIndex.wdHeaderFooterPrimary];
            HeaderFooter footerFirstPage = section.Footers[WdHeaderFooterIndex.wdHeaderFooterFirstPage];

            AddPageNumberingToFooter(footer, removePageNumbering);
            if (includeFirstPage)
            {
                if (footerFirstPage.Exists && section.PageSetup.DifferentFirstPageHeaderFooter == -1)
                {
                    CopyFooter(footer, footerFirstPage);
                }
            }
            else
            {
                if (!footerFirstPage.Exists)
                {
                    CopyFooter(footer, footerFirstPage);
                }
                // Word's interop uses -1 for True, both here and in the check on
                // DifferentFirstPageHeaderFooter above.
                section.PageSetup.DifferentFirstPageHeaderFooter = -1; // True
                RemovePageNumberFromFooter(footerFirstPage);
            }
        }

        /// <summary>
        /// Copies the primary footer's content into the first-page footer. The last paragraph's
        /// style is set first, and the source range stops before its final paragraph mark so the
        /// target does not gain an extra empty paragraph.
        /// </summary>
        private void CopyFooter(HeaderFooter footer, HeaderFooter footerFirstPage)
        {
            var tempRange = footer.Range;
            footerFirstPage.Range.Paragraphs.Last.set_Style(tempRange.Paragraphs.Last.get_Style());
            tempRange.MoveEnd(WdUnits.wdCharacter, -1);

            footerFirstPage.Range.FormattedText = tempRange.FormattedText;
        }

        /// <summary>
        /// Replaces the footer's page number with a centered one wrapped in a prefix and a suffix.
        /// The old number paragraph is removed first so repeated runs do not stack numbers.
        /// TOCPageNumber is read as "prefix,suffix,style" with escaped commas; fewer than three
        /// parts fall back to "(,),2", and a non-numeric style falls back to 2. With the defaults
        /// the footer reads "(" + number + ")".
        /// </summary>
        private void AddPageNumberingToFooter(HeaderFooter footer, bool removePageNumbering)
        {
            RemovePageNumberFromFooter(footer);

            if (!removePageNumbering)
            {
                Range footerRange = footer.Range;
                footerRange.Collapse(WdCollapseDirection.wdCollapseStart);
                footer.PageNumbers.Add(WdPageNumberAlignment.wdAlignPageNumberCenter);
                string sSetting = SettingsManager.GetSetting("TOCPageNumber", "Sections", null);
                if (sSetting == null || sSetting.Split(',').Length < 3)
                {
                    sSetting = "(,),2";
                }
                string[] array = SettingsManager.UnescapeCommaCharacter(sSetting.Split(','));
                var prefix = array[0];
                var suffix = array[1];

                int numberStyleValue = -1;
                if (!int.TryParse(array[2], out numberStyleValue))
                {
                    numberStyleValue = 2;
                }
                WdPageNumberStyle numberStyle = (WdPageNumberStyle)numberStyleValue;
                footerRange = footer.Range;
                footerRange.Collapse(WdCollapseDirection.wdCollapseStart);
                footerRange.Text = prefix ?? "(";
                // The suffix goes just before the paragraph mark of the first footer paragraph,
                // after the page number.
                footerRange = footer.Range.Paragraphs[1].Range;
                footerRange.MoveEnd(WdUnits.wdCharacter, -1);
                footerRange.Collapse(WdCollapseDirection.wdCollapseEnd);
                footerRange.Text = suffix ?? ")";
                footerRange = footer.Range.Paragraphs[1].Range;

                // The whole numbered paragraph is wrapped in a content control tagged
                // PAGE_NUMBERING_CONTROL_TAG, and the number style is applied last.
                ThisAddIn.Instance.Application.ActiveDocument.ContentControls.Add(WdContentControlType.wdContentControlRichText, footerRange).Tag = PAGE_NUMBERING_CONTROL_TAG;
                footer.PageNumbers.NumberStyle = numberStyle;
            }
        }

        /// <summary>
        /// Finds the first PAGE field in the footer and deletes the entire paragraph containing it;
        /// failures are logged. A footer without a PAGE field is left untouched.
        /// </summary>
        public void RemovePageNumberFromFooter(HeaderFooter footer)
        {
            Paragraph paragraph = null;
            foreach (Field field in footer.Range.Fields)
            {
                if (field.Type == WdFieldType.wdFieldPage)
                {
                    paragraph = field.Code.Paragraphs.First;
                    break;
                }
            }

            if (paragraph != null)
            {
                try
                {
                    paragraph.Range.Delete();
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            }
        }

        /// <summary>
        /// Captures the dialog state for TOCSerializer in the same layout ReadSerializedData
        /// expects. Tab leaders are stored as indexes into tabType, and a text not found there
        /// gives -1. Outline levels are 0 when the option is off.
        /// </summary>
        private string SerializeData()
        {
            TOCSerializer serialized = new TOCSerializer();

            serialized.SameTabLeader = SameTabLeader.IsChecked == true;
            serialized.TabLeaders.Add(tabType.ToList().IndexOf(TabLeader1.Text));
            serialized.TabLeaders.Add(tabType.ToList().IndexOf(TabLeader2.Text));
            serialized.TabLeaders.Add(tabType.ToList().IndexOf(TabLeader3.Text));
            serialized.TabLeaders.Add(tabType.ToList().IndexOf(TabLeader4.Text));
            serialized.TabLeaders.Add(tabType.ToList().IndexOf(TabLeader5.Text));
            serialized.TabLeaders.Add(tabType.ToList().IndexOf(TabLeader6.Text));
            serialized.TabLeaders.Add(tabType.ToList().IndexOf(TabLeader7.Text));
            serialized.TabLeaders.Add(tabType.ToList().IndexOf(TabLeader8.Text));
            serialized.TabLeaders.Add(tabType.ToList().IndexOf(TabLeader9.Text));
            serialized.IncludePageNumber.Add(PageNum1.IsChecked == true);
            serialized.IncludePageNumber.Add(PageNum2.IsChecked == true);
            serialized.IncludePageNumber.Add(PageNum3.IsChecked == true);
            serialized.IncludePageNumber.Add(PageNum4.IsChecked == true);
            serialized.IncludePageNumber.Add(PageNum5.IsChecked == true);
            serialized.IncludePageNumber.Add(PageNum6.IsChecked == true);
            serialized.IncludePageNumber.Add(PageNum7.IsChecked == true);
            serialized.IncludePageNumber.Add(PageNum8.IsChecked == true);
            serialized.IncludePageNumber.Add(PageNum9.IsChecked == true);
            if (OutlineLevel.IsChecked == false)
            {
                serialized.OutlineLevels = 0;
            }
            else
            {
                serialized.OutlineLevels = int.Parse(OutlineLevels.Text);
            }
            serialized.PreserLineBreaks = PreservedLineBreaks.IsChecked == true;
            serialized.ExcludeSectionBreaks = ExcludeSectionBreaks.IsChecked == true;
            serialized.AddendaTable = AddendaTable.IsChecked == true;
            serialized.IncludePageNumberingFirstPage = true;
            serialized.RunInHeadings = UseRunInHeadings.IsChecked == true;

            object selectedValue = LineSpacing.SelectedValue;

            // A SelectedValue that is not a WdLineSpacing leaves LineSpacing at the serializer's
            // own value.
            if (selectedValue is WdLineSpacing)
            {
                switch ((WdLineSpacing)selectedValue)
                {
                    case WdLineSpacing.wdLineSpaceSingle:
                        serialized.LineSpacing = 0;
                        break;
                    case WdLineSpacing.wdLineSpace1pt5:
                        serialized.LineSpacing = 1;
                        break;
                    case WdLineSpacing.wdLineSpaceDouble:
                        serialized.LineSpacing = 2;
                        break;
                    case (WdLineSpacing)9999999:
                        serialized.LineSpacing = 3;
                        break;
                }
            }

            serialized.LeftAlignment = TOCAlignmentLeft.IsChecked == true;
            serialized.CenterAlignment = TOCAlignmentCenter.IsChecked == true;
            serialized.TwoColumn = Two_Columns.IsChecked == true;
            serialized.Toc1Centered = Centered.IsChecked == true;
            serialized.NoSpaceBetweenEntriesOfSameLevel = NoSpaceSameLevel.IsChecked == true;

            for (int i = 1; i <= 9; i++)
            {
                serialized.Bold.Add(tocStyleSwitches[TocStyleSwitchType.Bold, i]);
                serialized.AllCaps.Add(tocStyleSwitches[TocStyleSwitchType.AllCaps, i]);
                serialized.SpaceAfter12.Add(tocStyleSwitches[TocStyleSwitchType.Space12After, i]);
                serialized.SpaceBefore12.Add(tocStyleSwitches[TocStyleSwitchType.Space12Before, i]);
            }

            serialized.AfterEachLevel = NumericUpDownAfter;
            serialized.BeforeEachLevel = NumericUpDownBefore;

            // The right tab is kept in tenths of an inch and truncated, so "6.54" becomes 65.
            // Unparsable text leaves the serializer's own value.
            try
            {
                serialized.RightTab = (int)(double.Parse(RightTab.Text) * 10);
            }
            catch { }

            serialized.PageNumbering = (TOCPageNumbering)PageNumberingCb.SelectedValue;

            return serialized.Serialize();
        }

        /// <summary>
        /// The "TOC_" prefix is what the constructor and Delete look for when they find table
        /// bookmarks.
        /// </summary>
        private string GenerateBookmarkName()
        {
            Random random = new Random();
            return "TOC_" + (random.Next() % Int32.MaxValue).ToString();
        }

        #endregion

        #region Buttons

        private void Cancel(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Indexes 1 to 8 are levels 2 to 9: they are locked and copy level 1's leader, and
        /// TabLeader1_SelectionChanged keeps them in step afterwards.
        /// </summary>
        private void SameTabLeader_Checked(object sender, RoutedEventArgs e)
        {
            for (int i = 1; i <= 8; i++)
            {
                TabLeaders[i].IsEnabled = false;
                TabLeaders[i].SelectedValue = TabLeader1.SelectedValue;
            }
        }

        private void SameTabLeader_UnChecked(object sender, RoutedEventArgs e)
        {
            for (int i = 1; i <= 8; i++)
            {
                TabLeaders[i].IsEnabled = true;
            }
        }

        /// <summary>
        /// Space before cannot go below 0 pt; Up has no limit. Each press marks the spacing as
        /// changed by the user.
        /// </summary>
        private void Spacing_Before_Down(object sender, RoutedEventArgs e)
        {
            NumericUpDownBefore--;
            if (NumericUpDownBefore < 0)
            {
                NumericUpDownBefore = 0;
            }
            SpacingValue_Before.Text = NumericUpDownBefore.ToString() + " pt";
            spaceBeforeChanged = true;
        }

        private void Spacing_Before_Up(object sender, RoutedEventArgs e)
        {
            NumericUpDownBefore++;
            SpacingValue_Before.Text = NumericUpDownBefore.ToString() + " pt";
            spaceBeforeChanged = true;
        }

        private void Spacing_After_Down(object sender, RoutedEventArgs e)
        {
            NumericUpDownAfter--;
            if (NumericUpDownAfter < 0)
            {
                NumericUpDownAfter = 0;
            }
            SpacingValue_After.Text = NumericUpDownAfter.ToString() + " pt";
            spaceAfterChanged = true;
        }

        private void Spacing_After_Up(object sender, RoutedEventArgs e)
        {
            NumericUpDownAfter++;
            SpacingValue_After.Text = NumericUpDownAfter.ToString() + " pt";
            spaceAfterChanged = true;
        }

        /// <summary>
        /// After handing the document to Utils.ReplaceTcFieldsInDocument, refreshes the table
        /// picked in the browse list, where entry n is TablesOfContents[n + 1]. With no TOC fields
        /// it only shows a message.
        /// </summary>
        private void Update(object sender, RoutedEventArgs e)
        {
            Utils.ReplaceTcFieldsInDocument(ThisAddIn.Instance.Application.ActiveDocument);

            int sum = 0;
            foreach (Field field in this.DOC.Fields)
            {
                if (field.Type == WdFieldType.wdFieldTOC)
                {
                    sum++;
                }
            }
            if (sum > 0)
            {
                int selected = BrowseList.SelectedIndex;
                if (selected > -1)
                {
                    DOC.TablesOfContents[selected + 1].Update();
                }
                var para = DOC.TablesOfContents[selected + 1].Range.Paragraphs;

                WFP_TableOfContent.Close();
            }
            else
            {
                new VelvirenInformationWindow(LanguageManager.GetTranslation(1128, "There is no Table of Contents in this document.")).ShowDialog();
            }
        }

        /// <summary>
        /// Deletes the whole text of the first "TOC_" bookmark that contains the chosen table, so
        /// the title and captions inside the bookmark go with it. A table with no such bookmark is
        /// left in place, and the dialog closes in every case.
        /// </summary>
        private void Delete(object sender, RoutedEventArgs e)
        {
            int selectedItem = BrowseList.SelectedIndex;

            if (selectedItem >= 0)
            {
                selectedItem++;

                if (DOC.TablesOfContents[selectedItem] != null)
                {
                    foreach (Bookmark bookmark in DOC.Bookmarks)
                    {
                        if (bookmark.Name.IndexOf("TOC_") == 0 && DOC.TablesOfContents[selectedItem].Range.InRange(bookmark.Range))
                        {
                            bookmark.Range.Delete();
                            break;
                        }
                    }
                }
            }
            this.Close();
        }

        /// <summary>
        /// SelectionChanged also bubbles up from combos and list boxes inside the tabs, so only
        /// TabItem changes switch the buttons. The browse tab shows Update, Delete and Go To; the
        /// other tabs show OK and Cancel, and OK becomes the default button.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0 && e.AddedItems[0] is TabItem)
            {
                if ((e.AddedItems[0] as TabItem).Name == "BrowseTabItem")
                {
                    UpdateButton.Visibility = Visibility.Visible;
                    DeleteButton.Visibility = Visibility.Visible;
                    GotoButton.Visibility = Visibility.Visible;
                    OkButton.Visibility = Visibility.Collapsed;
                    CancelButton.Visibility = Visibility.Collapsed;
                    OkButton.IsDefault = false;
                }
                else
                {
                    UpdateButton.Visibility = Visibility.Collapsed;
                    DeleteButton.Visibility = Visibility.Collapsed;
                    GotoButton.Visibility = Visibility.Collapsed;
                    OkButton.Visibility = Visibility.Visible;
                    CancelButton.Visibility = Visibility.Visible;
                    OkButton.IsDefault = true;
                }
            }
        }

        /// <summary>
        /// Checks each typed fragment, not the final text. Before a dot exists, digits and one dot
        /// are accepted; after that only digits. For example "6", ".", "5" are accepted and a
        /// second "." is refused.
        /// </summary>
        private void RightTab_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (sender is TextBox rightTab && e != null)
            {
                Regex regex = new Regex(rightTab.Text.Contains('.') ? NATURAL_NO_REGEX : FLOAT_REGEX);
                e.Handled = !regex.IsMatch(e.Text);
            }
        }

        /// <summary>
        /// Counts TOC fields in field order until the count reaches the browse selection + 1. For
        /// example, selection 1 stops after the second TOC field and selects TablesOfContents[2].
        /// With no selection (-1) the loop does not run, count stays 0 and the message is shown. If
        /// the document holds fewer TOC fields than that, the last one is used.
        /// </summary>
        private void GoTo(object sender, RoutedEventArgs e)
        {
            int count = 0;
            int i;
            for (i = 1; i <= DOC.Fields.Count && (count - 1 < BrowseList.SelectedIndex); i++)
            {
                if (DOC.Fields[i].Type == WdFieldType.wdFieldTOC)
                {
                    count++;
                }
            }
            if (count == 0)
            {
                new VelvirenInformationWindow(LanguageManager.GetTranslation(1128, "There is no Table of Contents in this document.")).ShowDialog();
            }
            else
            {
                DOC.ActiveWindow.ScrollIntoView(DOC.TablesOfContents[count].Range, true);
                DOC.TablesOfContents[count].Range.Select();
                DOC.GoTo(WdGoToItem.wdGoToTable, WdGoToDirection.wdGoToFirst, WdGoToDirection.wdGoToPrevious, WdGoToItem.wdGoToTable);
                WFP_TableOfContent.Close();
            }
        }
        /// <summary>
        /// Sets the group toggles from the current type's zero-based flags: "TOC 1" when only level
        /// 1 is on, "All", "None", and "TOC 2-9" when all but level 1 are on. Mixed patterns leave
        /// every group toggle off.
        /// </summary>
        private void RestoreTOCLevelsGroupButtons()
        {
            var currentSwitches = tocStyleSwitches.Switches[SelectedTocStyleSwitchType];
            TOCLevelTOC1.IsChecked = currentSwitches[0] && !currentSwitches.Skip(1).Any(x => x);
            TOCLevelAll.IsChecked = currentSwitches.All(x => x);
            TOCLevelNone.IsChecked = !currentSwitches.Any(x => x);
            TOCLevelTOC2_9.IsChecked = !currentSwitches[0] && currentSwitches.Skip(1).All(x => x);
        }

        /// <summary>
        /// Centering the first level is one of the properties compared with the settings, so the
        /// Default button is re-evaluated.
        /// </summary>
        private void TOC_Centered(object sender, RoutedEventArgs e)
        {
            RefreshDefaultButtonIsEnabled();
        }

        private void PropertyBold_Selected(object sender, RoutedEventArgs e)
        {
            OnSwitchTypeSelected(TocStyleSwitchType.Bold);
        }

        /// <summary>
        /// Switching the edited property must update the summary, the nine level toggles and the
        /// group toggles together, so they all show the same switch type.
        /// </summary>
        private void OnSwitchTypeSelected(TocStyleSwitchType switchType)
        {
            SelectedTocStyleSwitchType = switchType;
            Refresh_Commands();
            Restore_TOCLevel_Buttons(switchType);
            RestoreTOCLevelsGroupButtons();
        }

        private void PropertyAllCaps_Selected(object sender, RoutedEventArgs e)
        {
            OnSwitchTypeSelected(TocStyleSwitchType.AllCaps);
        }

        private void PropertySpaceBefore_Selected(object sender, RoutedEventArgs e)
        {
            OnSwitchTypeSelected(TocStyleSwitchType.Space12Before);
        }

        private void PropertySpaceAfter_Selected(object sender, RoutedEventArgs e)
        {
            OnSwitchTypeSelected(TocStyleSwitchType.Space12After);
        }

        /// <summary>
        /// While the same-leader option is on, every other combo takes level 1's value; a value
        /// that is not an int becomes null.
        /// </summary>
        private void TabLeader1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SameTabLeader.IsChecked == true)
            {
                foreach (ComboBox comboBox in TabLeaders)
                {
                    if (comboBox.Name != TabLeader1.Name)
                    {
                        comboBox.SelectedValue = TabLeader1.SelectedValue as int?;
                    }
                }
            }
        }

        /// <summary>
        /// The level is parsed from the toggle's caption ("1" to "9"). Only level 1 affects the
        /// Default button, so the check runs just for it.
        /// </summary>
        private void Set_TOCLevel(object sender, RoutedEventArgs e)
        {
            var tButton = (ToggleButton)sender;
            var level = int.Parse(tButton.Content.ToString());

            tocStyleSwitches[SelectedTocStyleSwitchType, level] = tButton.IsChecked.Value;
            RestoreTOCLevelsGroupButtons();

            if (level == 1) // if first level changed -> refresh it's settings
            {
                RefreshDefaultButtonIsEnabled();
            }

            Refresh_Commands();
        }

        /// <summary>
        /// The Tag names a TocLevelType. Each group writes the whole nine-level pattern for the
        /// current switch type, and the level toggles are then redrawn from it.
        /// </summary>
        private void Set_TOCButton_Checked(object sender, RoutedEventArgs e)
        {
            var tButton = (ToggleButton)sender;
            TocLevelType buttonValue = (TocLevelType)(Enum.Parse(typeof(TocLevelType), tButton.Tag.ToString()));

            switch (buttonValue)
            {
                case TocLevelType.TOC1:
                    tocStyleSwitches[SelectedTocStyleSwitchType, 1] = true;
                    for (var i = 2; i <= 9; i++)
                        tocStyleSwitches[SelectedTocStyleSwitchType, i] = false;
                    break;
                case TocLevelType.TOC2_9:
                    tocStyleSwitches[SelectedTocStyleSwitchType, 1] = false;
                    for (var i = 2; i <= 9; i++)
                        tocStyleSwitches[SelectedTocStyleSwitchType, i] = true;
                    break;
                case TocLevelType.ALL:
                    for (var i = 1; i <= 9; i++)
                        tocStyleSwitches[SelectedTocStyleSwitchType, i] = true;
                    break;
                case TocLevelType.NONE:
                    for (var i = 1; i <= 9; i++)
                        tocStyleSwitches[SelectedTocStyleSwitchType, i] = false;
                    break;
            }

            Refresh_Commands();
            Restore_TOCLevel_Buttons(SelectedTocStyleSwitchType);
            RefreshDefaultButtonIsEnabled();
        }

        /// <summary>
        /// tocLevel is a zero-based index into TabLeaders. The leader defaults to spaces and takes
        /// the combo's integer value only when the lists are filled and tabType has at least four
        /// entries.
        /// </summary>
        private object GetTabLeaderBasedOnSelection(int tocLevel)
        {
            object tabLeader = WdTabLeader.wdTabLeaderSpaces;
            if (TabLeaders != null && TabLeaders.Count > 0 && tabType != null && tabType.Length >= 4)
            {
                if (TabLeaders[tocLevel]?.SelectedValue is int selValue)
                {
                    tabLeader = (WdTabLeader)selValue;
                }
            }

            return tabLeader;
        }


        /// <summary>
        /// by default it creates a TocTitleStyle style from the paragraph formatting in the settings
        /// but if it fails for some reason, it creates a style from direct formatting 
        /// </summary>
        private Style GetOrCreateTocTitleStyle()
        {
            // The name TocTitleStyle comes from the settings defaults. When none is returned, the
            // style is built directly on Normal as bold 18 pt, centered, kept with the next
            // paragraph and kept together (-1 is True).
            var styleObj = SettingsManager.GetOrCreateDefaultStyle("TocTitleStyle", WdStyleType.wdStyleTypeParagraph, showStyleDefinition: true);

            if (styleObj == null) // if TocTitleStyle style does not exist, we create ourselves
            {
                styleObj = ThisAddIn.Instance.Application.ActiveDocument.Styles.Add("TocTitleStyle", WdStyleType.wdStyleTypeParagraph);
                styleObj.set_BaseStyle(Utils.GetLocalizedStyleNameFromBuiltInStyle(WdBuiltinStyle.wdStyleNormal));
                styleObj.Font.Bold = 1;
                styleObj.Font.Size = 18;
                styleObj.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphCenter;
                styleObj.ParagraphFormat.KeepWithNext = -1;
                styleObj.ParagraphFormat.KeepTogether = -1;
            }
            return styleObj;
        }


        /// <summary>
        /// Enables the Default button when level 1 differs from the defaults in the settings. The
        /// first test uses the flag from the TOC 1 style comparison, unless defaults were already
        /// applied. Otherwise the format letters are checked: "a" needs AllCaps, "b" needs Bold,
        /// and "c" needs centering when no TOCLevel1Align is set. Align 1 expects not centered and
        /// 2 centered, and a spacing setting of 12 expects that 12-pt switch on. For example,
        /// format "ab" with AllCaps on and Bold off enables the button.
        /// </summary>
        private void RefreshDefaultButtonIsEnabled()
        {
            var canBeDefault = hasToc1SettingsDifferences && !applyDefaultSettings;
            if (!canBeDefault)
            {
                var centered = SettingsManager.GetSettingAsInt("TOCLevel1Align", "Sections", -1);
                var tocLevel1Format = SettingsManager.GetSetting("TOCLevel1Format", "Sections");

                if (tocLevel1Format != null)
                {
                    if (tocLevel1Format.ToLower().Contains("a"))
                    {
                        // Plain assignment is enough here because canBeDefault is still false on
                        // this path; the later checks OR into it.
                        canBeDefault = !tocStyleSwitches[TocStyleSwitchType.AllCaps, 1];
                    }

                    if (tocLevel1Format.ToLower().Contains("b"))
                    {
                        canBeDefault = canBeDefault || !tocStyleSwitches[TocStyleSwitchType.Bold, 1];
                    }

                    if (tocLevel1Format.ToLower().Contains("c") && centered == -1)
                    {
                        canBeDefault = canBeDefault || Centered.IsChecked != true;
                    }
                }

                if (centered != -1)
                {
                    switch (centered)
                    {
                        case -1:
                            break;
                        case 1:
                            canBeDefault = canBeDefault || Centered.IsChecked != false;
                            break;
                        case 2:
                            canBeDefault = canBeDefault || Centered.IsChecked != true;
                            break;
                    }
                }

                var tocLevel1SpaceBefore = SettingsManager.GetSettingAsInt("TOCLevel1SpaceBefore", "Sections", -1);
                var tocLevel1SpaceAfter = SettingsManager.GetSettingAsInt("TOCLevel1SpaceAfter", "Sections", -1);

                if (tocLevel1SpaceBefore != -1)
                {
                    canBeDefault = canBeDefault || !(tocStyleSwitches[TocStyleSwitchType.Space12Before, 1] == (tocLevel1SpaceBefore == 12));
                }

                if (tocLevel1SpaceAfter != -1)
                {
                    canBeDefault = canBeDefault || !(tocStyleSwitches[TocStyleSwitchType.Space12After, 1] == (tocLevel1SpaceAfter == 12));
                }
            }

            DefaultButton.IsEnabled = canBeDefault;
        }

        /// <summary>
        /// Applies the level-1 defaults from the settings. Spacing switches follow whether the
        /// setting is 12, "a" and "b" turn AllCaps and Bold on, and "c" centers the entry;
        /// TOCLevel1Align 1 or 2 then overrides the centering. Because applyDefaultSettings is now
        /// true, the closing refresh compares only the current values, so the button normally turns
        /// itself off.
        /// </summary>
        private void DefaultButton_OnClick(object sender, RoutedEventArgs e)
        {
            applyDefaultSettings = true;
            var tocLevel1SpaceBefore = SettingsManager.GetSettingAsInt("TOCLevel1SpaceBefore", "Sections", -1);
            var tocLevel1SpaceAfter = SettingsManager.GetSettingAsInt("TOCLevel1SpaceAfter", "Sections", -1);

            if (tocLevel1SpaceBefore != -1)
            {
                tocStyleSwitches[TocStyleSwitchType.Space12Before, 1] = tocLevel1SpaceBefore == 12;
            }

            if (tocLevel1SpaceAfter != -1)
            {
                tocStyleSwitches[TocStyleSwitchType.Space12After, 1] = tocLevel1SpaceAfter == 12;
            }

            var centered = SettingsManager.GetSettingAsInt("TOCLevel1Align", "Sections", -1);
            var tocLevel1Format = SettingsManager.GetSetting("TOCLevel1Format", "Sections");

            if (tocLevel1Format != null)
            {
                if (tocLevel1Format.ToLower().Contains("a"))
                {
                    tocStyleSwitches[TocStyleSwitchType.AllCaps, 1] = true;
                }
                if (tocLevel1Format.ToLower().Contains("b"))
                {
                    tocStyleSwitches[TocStyleSwitchType.Bold, 1] = true;
                }

                Restore_TOCLevel_Buttons(SelectedTocStyleSwitchType);
                RestoreTOCLevelsGroupButtons();
                Refresh_Commands();

                if (tocLevel1Format.ToLower().Contains("c"))
                {
                    Centered.IsChecked = true;
                }
            }

            if (centered != -1)
            {
                switch (centered)
                {
                    case -1:
                        break;
                    case 1:
                        Centered.IsChecked = false;
                        break;
                    case 2:
                        Centered.IsChecked = true;
                        break;
                }
            }

            RefreshDefaultButtonIsEnabled();

        }

        /// <summary>
        /// Keeps the levels without page numbers in one contiguous run, which is all
        /// RemovePageNumberingForLevels can encode. When every box is checked, all are enabled.
        /// Otherwise an unchecked box is enabled only at either end of the list or next to a
        /// checked box, and a checked box only next to an unchecked one. For example, with 4 to 6
        /// unchecked, boxes 3, 4, 6 and 7 are enabled while 5 and the others are locked.
        /// </summary>
        private void PageNum_RefreshEnabled(object sender, RoutedEventArgs e)
        {
            var hasUncheked = PageNumbers.Any(x => x.IsChecked == false);
            if (!hasUncheked)
            {
                foreach (var checkBox in PageNumbers)
                {
                    checkBox.IsEnabled = true;
                }

                return;
            }

            for (int i = 0; i < PageNumbers.Count; i++)
            {
                var checkBox = PageNumbers[i];
                var max = PageNumbers.Count - 1;
                if (checkBox.IsChecked == false)
                {
                    // The i == 0 and i == max tests come first, so the neighbour lookups never run
                    // outside the list.
                    checkBox.IsEnabled =
                        i == 0 || i == max ||
                            PageNumbers[i - 1].IsChecked == true ||
                            PageNumbers[i + 1].IsChecked == true;
                }
                else
                {
                    // && binds tighter than ||, so this is (has a left neighbour that is
                    // unchecked) || (has a right neighbour that is unchecked), and each index
                    // guard protects its own lookup.
                    checkBox.IsEnabled =
                        i != 0 &&
                        PageNumbers[i - 1].IsChecked == false ||
                        i != max &&
                        PageNumbers[i + 1].IsChecked == false;
                }
            }
        }
        #endregion

    }
}
