/*
 * Runs a Word dialog for run-in headings. A paragraph qualifies when its style has a stored
 * definition and its text contains that definition's separator; applying formats the lead-in text
 * and inserts a TC entry field at the paragraph start, and removing deletes the field and resets
 * the font. OK acts on the selected tab: index 0 only validates and exposes Text, Level, Multiple
 * and Page, index 2 applies headings for every listed style, and index 3 sets TC switches from
 * per-style Use flags and builds a table of contents. The Apply/Remove buttons only stage style
 * names, and Apply_Click then edits paragraphs and rescans. Style filtering waits until the window
 * has loaded.
 */
using SoldeTo.Common;
using SoldeTo.Util;
using SoldeTo.Windows;
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Office.Core;
using Clipboard = System.Windows.Clipboard;
using Selection = Microsoft.Office.Interop.Word.Selection;
using Style = Microsoft.Office.Interop.Word.Style;
using TextBox = System.Windows.Controls.TextBox;
using Window = System.Windows.Window;

namespace SoldeTo
{
    /// <summary>
    /// Interaction logic for Run_in_Headings_WPF.xaml
    /// </summary>
    public partial class Run_in_Headings_WPF : VelvirenWindow
    {
        /// <summary>
        /// Stays false until Loaded, so CallFilter ignores radio and text events raised while
        /// InitializeComponent is still building the controls.
        /// </summary>
        private bool callFilter = false;
        /// <summary>
        /// Static, so it carries over to later instances; it is updated only by OK, and when false
        /// the constructor opens the tab at index 1.
        /// </summary>
        private static bool lastUsedAdHoc = true;

        private const string DOC_VAR_NAME = "LXRunInDefs";
        /// <summary>
        /// Style names with at least one qualifying paragraph lacking a TC entry field; the
        /// instance is replaced on every rescan, so the list box is rebound each time.
        /// </summary>
        public ObservableCollection<string> NotAppliedStyles { get; set; }
        /// <summary>
        /// Style names with at least one qualifying paragraph holding a TC entry field; a style
        /// with both kinds of paragraph appears in both lists.
        /// </summary>
        public ObservableCollection<string> AppliedStyles { get; set; }

        /// <summary>
        /// Snapshots from the last scan, used by the staging handlers to tell a move that undoes an
        /// earlier move from a real change.
        /// </summary>
        private List<string> originalNotAppliedStyles = new List<string>();
        private List<string> originalAppliedStyles = new List<string>();

        /// <summary>
        /// Staged style names that Apply_Click acts on; both lists are emptied by each rescan.
        /// </summary>
        private List<string> stylesToRemove = new List<string>();
        private List<string> stylesToApply = new List<string>();

        private Dictionary<string, RunInHeadingDefinition> currentDefinitions;
        private RunInHeadingDefinition openedDefinition;

        /// <summary>
        /// Outputs of the index-0 tab, filled by OK and cleared by Null; read through the public
        /// properties below.
        /// </summary>
        private string text;
        private string level;
        private bool multiple;
        private bool page;

        /// <summary>
        /// One entry per applied style with its Use flag, bound to the TOC tab's grid.
        /// </summary>
        public List<StyleForTOC> StylesForTOC { get; set; }
        
        public Run_in_Headings_WPF()
        {
            InitializeComponent();

            // Prefills the text box with the trimmed text of the current Word selection.
            Text_Box.Text = Globals.ThisAddIn.Application.Selection.Range.Text?.Trim();

            Text_Box.PreviewKeyDown += new KeyEventHandler(Text_Box_PreviewKeyDown);
            Loaded += Run_in_Headings_WPF_Loaded;
            // PopulateApplyToStyles must run before PopulateAppliedStyles, which reads
            // AppliedStyles and would find it null otherwise.
            PopulateFontAndSizeComboboxes();
            PopulateApplyToStyles();
            PopulateAppliedStyles();
            PopulateOutlineLevels();

            if (!lastUsedAdHoc)
                MainTabControl.SelectedIndex = 1;
        }

        private void PopulateOutlineLevels()
        {
            // Values 1 to 9 for the definition grid's outline-level box.
            Outline_Level_Box.ItemsSource = new List<int> { 1, 2, 3, 4, 5, 6, 7, 8, 9 };
        }

        private void PopulateFontAndSizeComboboxes()
        {
            // Installed Word font names, sorted alphabetically.
            FontCb.ItemsSource = new List<string>(ThisAddIn.Instance.Application.FontNames.Cast<string>()).OrderBy(q => q).ToList();
            SizeCb.ItemsSource = new List<int> { 8, 9, 10, 11, 12, 14, 16, 18, 20 };
        }

        private void PopulateAppliedStyles()
        {
            // Rebuilds the list from AppliedStyles and keeps any earlier Use flag by style name;
            // new styles default to true. Example: old [A Use=false], applied [A, B] gives A false
            // and B true; styles no longer applied drop out.
            StylesForTOC = AppliedStyles.Select(x => new StyleForTOC()
            {
                Use = StylesForTOC?.Any(y => y.StyleName == x) == true
                ? StylesForTOC.First(y => y.StyleName == x).Use 
                : true,
                StyleName = x
            }).ToList();
            TOCStyles.ItemsSource = StylesForTOC;
        }

        private void PopulateApplyToStyles()
        {
            // CurrentDefinitions is keyed by the local style name, which is what each paragraph's
            // style is matched on.
            var styles = CurrentDefinitions;
            NotAppliedStyles = new ObservableCollection<string>();
            AppliedStyles = new ObservableCollection<string>();
            // Scans every paragraph of the active document, so the cost grows with document
            // length.
            foreach (Paragraph paragraph in ThisAddIn.Instance.Application.ActiveDocument.Content.Paragraphs)
            {
                var paragraphStyleName = (paragraph.get_Style() as Style)?.NameLocal;
                // Paragraphs whose style is not a Style object, or has no local name, are skipped.
                if (paragraphStyleName == null)
                    continue;
                if (styles.TryGetValue(paragraphStyleName, out var definition))
                {
                    // A paragraph of a defined style counts only if it contains the separator;
                    // without it there is no lead-in to format.
                    if (!ContainsEndsWith(paragraph, definition))
                        continue;

                    bool responseRunInHeading = HasRunInHeadingApplied(paragraph, definition);
                    if (responseRunInHeading)
                    {
                        AppliedStyles.Add(paragraphStyleName);
                    }
                    else
                    {
                        NotAppliedStyles.Add(paragraphStyleName);
                    }
                }
            }

            // Several paragraphs of one style add the name repeatedly, so each list is
            // deduplicated after the scan.
            AppliedStyles = new ObservableCollection<string>(AppliedStyles.Distinct());
            NotAppliedStyles = new ObservableCollection<string>(NotAppliedStyles.Distinct());

            // New snapshots and empty staging lists make any earlier staging meaningless after a
            // rescan.
            originalAppliedStyles = new List<string>(AppliedStyles);
            originalNotAppliedStyles = new List<string>(NotAppliedStyles);

            stylesToRemove = new List<string>();
            stylesToApply = new List<string>();

            // Rebinding is needed because the collections were replaced, leaving the list boxes on
            // the old instances.
            Applied.ItemsSource = AppliedStyles;
            NotApplied.ItemsSource = NotAppliedStyles;
        }

        /// <summary>
        /// Tests the paragraph text for the separator: the definition's own EndsWith, or the shared
        /// setting (default ". ") when UseDefault is set.
        /// </summary>
        private bool ContainsEndsWith(Paragraph paragraph, RunInHeadingDefinition definition)
        {
            var containsValue = definition.EndsWith;
            if (definition.UseDefault)
            {
                containsValue = SettingsManager.GetSetting("RunInHeadingEndsWith", "Styles", ". ", MsoLanguageID.msoLanguageIDNone);
            }
            return paragraph.Range.Text.Contains(containsValue);
        }

        /// <summary>
        /// The result depends only on whether the paragraph holds at least one TC entry field,
        /// whatever that field's switches or text.
        /// </summary>
        private static bool HasRunInHeadingApplied(Paragraph paragraph, RunInHeadingDefinition definition)
        {
            return paragraph.Range.Fields.Cast<Field>().Where(x => x.Type == WdFieldType.wdFieldTOCEntry).Any();
        }

        private void Run_in_Headings_WPF_Loaded(object sender, RoutedEventArgs e)
        {
            // Enabling the filter here and running it once fills the style list with the controls'
            // initial states.
            callFilter = true;
            CallFilter();
        }

        /// <summary>
        /// Setting this also makes it the DataContext of the definition grid, so assigning null
        /// clears the bound editors.
        /// </summary>
        public RunInHeadingDefinition OpenedDefinition
        {
            get { return openedDefinition; }

            set
            {
                openedDefinition = value;
                DefineRunInStylesGrid.DataContext = value;
            }
        }

        /// <summary>
        /// Intercepts Ctrl+V in the text box and inserts the clipboard text minus any leading list
        /// numbering of the current Word paragraph. Example: ListString "2.1" and clipboard "2.1
        /// Scope" insert "Scope".
        /// </summary>
        private void Text_Box_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (ThisAddIn.Instance.ControlPressed)
            {
                if (e.Key == Key.V)
                {
                    string text = Clipboard.GetText();
                    //ako je string taj koji ima i numeraciju onda ga mici
                    Selection selection = DocumentUtil.GetSelection();
                    // The numbering comes from the first paragraph of the Word selection, not from
                    // the clipboard source.
                    Range selectionRange = selection.Range.Paragraphs.First.Range;
                    string numbering = selectionRange.ListFormat.ListString;
                    if (!string.IsNullOrEmpty(numbering))
                    {
                        if (text.StartsWith(numbering))
                        {
                            text = text.Substring(numbering.Length).TrimStart();
                        }
                    }
                    Text_Box.SelectedText = text;
                    // After SelectedText is set, the inserted text stays selected; moving the
                    // start past it and zeroing the length leaves the caret after the paste.
                    Text_Box.SelectionStart = Text_Box.SelectionStart + Text_Box.SelectionLength;
                    Text_Box.SelectionLength = 0;
                    // Marks the key handled so the TextBox's own paste does not insert the raw
                    // text again.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Set as soon as OK is pressed on the index-0 tab, before validation, and it stays true if
        /// validation keeps the window open.
        /// </summary>
        public bool OldFunctionalityOKPressed { get; private set; }
        
        public bool Page
        {
            get
            {
                return page;
            }
        }
        
        public bool Multiple
        {
            get
            {
                return multiple;
            }
        }
        
        public string Text
        {
            get { return text; }
        }
        public string Level
        {
            get { return level; }
        }

        /// <summary>
        /// Order matters on each branch: tab 2 stages before it applies, and tab 3 rewrites TC
        /// switches before the table of contents is built from them.
        /// </summary>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // Reset here and set back to true only for the index-0 tab, so the next window opens
            // on that tab only if it was used last.
            lastUsedAdHoc = false;

            if (MainTabControl.SelectedIndex == 0)
            {
                lastUsedAdHoc = true;

                OldFunctionalityOKPressed = true;
                text = Text_Box.Text.ToString();
                level = Level_Box.Text.ToString();
                
                // Both boxes empty closes the window and clears the outputs, so the caller reads
                // empty Text and Level.
                if (text == "" && level == "")
                    {
                        Close();
                        Null();
                        return;
                    }
                    // Text without a level defaults to level 1; a level without text passes on
                    // unchanged.
                    if (text != "" && level == "")
                    {
                        level = "1";
                    }

                // A non-numeric level shows a message, clears the box and outputs, and returns
                // without closing so the user can retry.
                if (int.TryParse(level, out int levelNumber) == false)
                {
                    VelvirenInformationWindow window = new VelvirenInformationWindow("In OutlineLevel must be a number between 1-8.");
                    window.ShowDialog();
                    Level_Box.Text = null;
                    Null();
                    return;
                }

                // Numbers above 8 are rejected the same way. Example: "9" parses, fails here and
                // the window stays open.
                if (levelNumber > 8)
                {
                    VelvirenInformationWindow window = new VelvirenInformationWindow("In OutlineLevel must be a number between 1-8.");
                    window.ShowDialog();
                    Level_Box.Text = null;
                    Null();
                    return;
                }

                if (multiple_tables.IsChecked == true)
                {
                    multiple = true;
                }
                else
                {
                    multiple = false;
                }
                if (page_number.IsChecked == true)
                {
                    page = true;
                }
                else
                {
                    page = false;
                }
            }
            // Run In Headings
            else if (MainTabControl.SelectedIndex == 2)
            {
                // Every not-applied style is staged for applying, then Apply_Click edits the
                // paragraphs.
                ApplyAll_Click(null, null);
                Apply_Click(null, null);
            }
            // Table of contents
            else if (MainTabControl.SelectedIndex == 3)
            {
                // Must run first, because the table built next reads the TC fields' \f switches.
                ActivateDeactivateTCFields();

                // The TableOfContents window is configured in code and its OK handler is called
                // directly, without showing it.
                var window = new TableOfContents();
                window.Two_Columns.IsChecked = FormatInTwoColumns.IsChecked;

                window.Position.SelectedIndex = 0;
                window.OutlineLevel.IsChecked = false;
                window.UseHeadingStyles = false;
                window.UseOtherStyles = false;
                window.OK_Button(null, null);

                // With PlainText checked, the new TOC field is unlinked, leaving its result as
                // ordinary text.
                if (window.CreatedTOCField != null && PlainText.IsChecked == true)
                {
                    window.CreatedTOCField.Unlink();
                }
            }
            Close();
        }

        /// <summary>
        /// Rescans the whole document and, for each paragraph that has a run-in heading and whose
        /// style has a StylesForTOC entry, clears the \f switch and re-adds "\f N" when Use is
        /// false. Clearing first means switching Use back to true removes an earlier switch.
        /// </summary>
        private void ActivateDeactivateTCFields()
        {
            var styles = CurrentDefinitions;
            foreach (Paragraph paragraph in ThisAddIn.Instance.Application.ActiveDocument.Content.Paragraphs)
            {
                var paragraphStyleName = (paragraph.get_Style() as Style)?.NameLocal;
                if (paragraphStyleName == null)
                    continue;
                if (styles.TryGetValue(paragraphStyleName, out var definition))
                {
                    if (!ContainsEndsWith(paragraph, definition))
                        continue;

                    bool responseRunInHeading = HasRunInHeadingApplied(paragraph, definition);
                    if (responseRunInHeading)
                    {
                        var tocStyle = StylesForTOC.FirstOrDefault(x => x.StyleName == paragraphStyleName);
                        if (tocStyle != null)
                        {
                            ActivateTCField(paragraph);
                            if (tocStyle.Use == false)
                            {
                                DeactivateTCField(paragraph);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends "\f N " at the end of each TC entry field's code in the paragraph.
        /// </summary>
        private void DeactivateTCField(Paragraph paragraph)
        {
            foreach (Field field in paragraph.Range.Fields.Cast<Field>().Where(x => x.Type == WdFieldType.wdFieldTOCEntry))
            {
                Range r = field.Code;
                // Collapsing the code range to its end makes the text assignment insert rather
                // than overwrite the code.
                r.Collapse(WdCollapseDirection.wdCollapseEnd);
                r.Text = "\\f N ";
            }
        }

        /// <summary>
        /// Removes the first "\f " switch plus the following character from each TC field's code.
        /// Example: code ending in "\l 1 \f N " loses "\f N", keeping the trailing space.
        /// </summary>
        private void ActivateTCField(Paragraph paragraph)
        {
            foreach (Field field in paragraph.Range.Fields.Cast<Field>().Where(x => x.Type == WdFieldType.wdFieldTOCEntry))
            {
                Range r = field.Code;
                Find f = r.Find;
                // Type.Missing leaves each remaining Find option out of the call.
                object findText = @"\f ";
                object MatchCase = Type.Missing;
                object MatchWholeWord = Type.Missing;
                object MatchWildcards = Type.Missing;
                object MatchSoundsLike = Type.Missing;
                object MatchAllWordForms = Type.Missing;
                object Forward = Type.Missing;
                object Wrap = Type.Missing;
                object Format = Type.Missing;
                object ReplaceWith = Type.Missing;
                object Replace = Type.Missing;
                object MatchKashida = Type.Missing;
                object MatchDiacritics = Type.Missing;
                object MatchAlefHamza = Type.Missing;
                object MatchControl = Type.Missing;
                f.Execute(ref findText, ref MatchCase, ref MatchWholeWord, ref MatchWildcards, ref MatchSoundsLike, ref MatchAllWordForms, ref Forward, ref Wrap, ref Format, ref ReplaceWith, ref Replace, ref MatchKashida, ref MatchDiacritics, ref MatchAlefHamza, ref MatchControl);

                // On success Word moves r onto the found "\f "; extending it one character takes
                // in the switch's letter before the text is deleted.
                if (f.Found)
                {
                    object unit = WdUnits.wdCharacter;
                    object count = 1;
                    r.MoveEnd(ref unit, ref count);
                    r.Text = "";
                }
            }
        }

        private void CancelButton_Click_1(object sender, RoutedEventArgs e)
        {
            Null();
            Close();
        }

        /// <summary>
        /// Clears the outputs of the index-0 tab so a caller sees no result after cancel or a
        /// failed validation.
        /// </summary>
        public void Null()
        {
            level = "";
            text = "";
            page = false;
            multiple = false;
        }

        #region Run in Headings WPF
        /// <summary>
        /// Accepts only one digit from 1 to 9 and replaces the whole box with it; the event is
        /// always handled, so no other input reaches the box. Example: typing "5" gives "5", while
        /// "0" or "a" are ignored.
        /// </summary>
        private void LevelsFrom_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("^[1-9]$");
            if (regex.IsMatch(e.Text))
            {
                LevelsFrom.Text = e.Text;
            }
            e.Handled = true;
        }

        private void LevelsTo_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("^[1-9]$");
            if (regex.IsMatch(e.Text))
            {
                LevelsTo.Text = e.Text;
            }
            e.Handled = true;
        }

        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            CallFilter();
        }

        private void LevelsFrom_TextChanged(object sender, TextChangedEventArgs e)
        {
            CallFilter();
        }

        /// <summary>
        /// Builds a RunInHeadingsFilter from the radio buttons and level boxes and refreshes the
        /// style list; does nothing until the window has loaded.
        /// </summary>
        private void CallFilter()
        {
            if (callFilter)
            {
                RunInHeadingsFilter filter = new RunInHeadingsFilter();
                filter.AllLevels = AllLevels.IsChecked.GetValueOrDefault();
                filter.BodyTextStyles = BodyTextStyles.IsChecked.GetValueOrDefault();

                // If either level box is not a number, the range falls back to 1 to 9.
                if (int.TryParse(LevelsFrom.Text, out int from) && int.TryParse(LevelsTo.Text, out int to))
                {
                    filter.LevelsRange = new KeyValuePair<int, int>(from, to);
                }
                else
                {
                    filter.LevelsRange = new KeyValuePair<int, int>(1, 9);
                }

                filter.NumberedStyles = NumberedStyles.IsChecked.GetValueOrDefault();
                // If more than one of these three radio buttons is checked, the last test wins; if
                // none is checked, the filter's default stays.
                if (AllStyles.IsChecked.GetValueOrDefault())
                {
                    filter.ShowStyles = ShowStylesEnum.All;
                }
                if (Defined.IsChecked.GetValueOrDefault())
                {
                    filter.ShowStyles = ShowStylesEnum.Defined;
                }
                if (Undefined.IsChecked.GetValueOrDefault())
                {
                    filter.ShowStyles = ShowStylesEnum.Undefined;
                }
                ExecuteFilter(filter);
            }
        }

        /// <summary>
        /// Opens the stored definition for the chosen style, or a fresh one that reaches
        /// CurrentDefinitions only when SaveDefinition_Click runs.
        /// </summary>
        private void StylesListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (StylesListBox.SelectedItem is string styleName)
            {
                if (CurrentDefinitions.TryGetValue(styleName, out var runInHeadingDefinition))
                {
                    OpenedDefinition = runInHeadingDefinition;
                }
                else
                {
                    OpenedDefinition = RunInHeadingDefinition.CreateNewObject(styleName);
                }
                Style activeStyle = Utils.GetStyleByName(styleName);
                if (activeStyle != null)
                {
                    // A style with its own outline level locks the level box; only body-text
                    // styles let it be edited.
                    if (!(activeStyle.ParagraphFormat.OutlineLevel == WdOutlineLevel.wdOutlineLevelBodyText))
                    {
                        int outline = (int)activeStyle.ParagraphFormat.OutlineLevel;

                        Outline_Level_Box.IsEnabled = false;
                    }
                    else if (activeStyle.ParagraphFormat.OutlineLevel == WdOutlineLevel.wdOutlineLevelBodyText)
                    {
                        Outline_Level_Box.IsEnabled = true;
                    }
                }
            }
            else
            {
                // With nothing selected, the definition grid is cleared and the level box resets
                // to "1".
                OpenedDefinition = null;
                Outline_Level_Box.Text = "1";
            }
        }

        /// <summary>
        /// Needs an opened definition, since it dereferences OpenedDefinition; the stored entry is
        /// replaced by style name and then persisted.
        /// </summary>
        private void SaveDefinition_Click(object sender, RoutedEventArgs e)
        {
            OpenedDefinition.IsChanged = false;
            CurrentDefinitions[OpenedDefinition.StyleName] = OpenedDefinition;
            SaveDefinitions();
        }

        private void Clear_Click(object sender, RoutedEventArgs e)
        {
            // Drops only the stored definition; paragraphs that already have run-in headings keep
            // their fields and formatting.
            CurrentDefinitions.Remove(OpenedDefinition.StyleName);
            OpenedDefinition = null;
            SaveDefinitions();
        }

        private void ClearAll_Click(object sender, RoutedEventArgs e)
        {
            CurrentDefinitions.Clear();
            OpenedDefinition = null;
            SaveDefinitions();
        }
        #endregion

        #region Apply Run In Headings
        /// <summary>
        /// Moves every not-applied style to the applied side through the same rules as
        /// ApplyOne_Click; it iterates backwards because it removes from the list it indexes.
        /// </summary>
        private void ApplyAll_Click(object sender, RoutedEventArgs e)
        {
            for (int i = NotAppliedStyles.Count - 1; i >= 0; i--)
            {
                string style = NotAppliedStyles[i];
                NotAppliedStyles.Remove(style);
                // A style not applied at the last scan is a real change and is staged for
                // applying.
                if (!originalAppliedStyles.Contains(style))
                {
                    stylesToApply.Add(style);
                    AppliedStyles.Add(style);
                }
                else
                {
                    // An originally applied style still in AppliedStyles also had unapplied
                    // paragraphs, so it is staged; if it was absent, it had been moved away
                    // earlier and is only put back.
                    if (AppliedStyles.Contains(style))
                    {
                        stylesToApply.Add(style);
                    }
                    else
                    {
                        AppliedStyles.Add(style);
                    }
                }
                // Moving a style to the applied side cancels any pending removal for it.
                stylesToRemove.Remove(style);
            }
        }

        /// <summary>
        /// Same rules for the selected not-applied style. Example: "Body" only in the original
        /// not-applied list is staged and shown as applied; a later RemoveOne puts it back without
        /// staging and cancels the apply, a net no-op.
        /// </summary>
        private void ApplyOne_Click(object sender, RoutedEventArgs e)
        {
            if (NotApplied.SelectedItem is string style)
            {
                NotAppliedStyles.Remove(style);
                if (!originalAppliedStyles.Contains(style))
                {
                    stylesToApply.Add(style);
                    AppliedStyles.Add(style);
                }
                else
                {
                    if (AppliedStyles.Contains(style))
                    {
                        stylesToApply.Add(style);
                    }
                    else
                    {
                        AppliedStyles.Add(style);
                    }
                }
                stylesToRemove.Remove(style);
            }
        }

        /// <summary>
        /// Mirror of ApplyOne_Click: a style not originally in the not-applied list is staged for
        /// removal, while one already there is staged without a duplicate entry.
        /// </summary>
        private void RemoveOne_Click(object sender, RoutedEventArgs e)
        {
            if (Applied.SelectedItem is string style)
            {
                AppliedStyles.Remove(style);
                if (!originalNotAppliedStyles.Contains(style))
                {
                    stylesToRemove.Add(style);
                    NotAppliedStyles.Add(style);
                }
                else
                {
                    if (NotAppliedStyles.Contains(style))
                    {
                        stylesToRemove.Add(style);
                    }
                    else
                    {
                        NotAppliedStyles.Add(style);
                    }
                }
                // Moving a style to the not-applied side cancels any pending apply for it.
                stylesToApply.Remove(style);
            }
        }

        /// <summary>
        /// Backward loop for the same reason as ApplyAll_Click: items are removed from
        /// AppliedStyles while it is indexed.
        /// </summary>
        private void RemoveAll_Click(object sender, RoutedEventArgs e)
        {
            for (int i = AppliedStyles.Count - 1; i >= 0; i--)
            {
                string style = AppliedStyles[i];
                AppliedStyles.Remove(style);
                if (!originalNotAppliedStyles.Contains(style))
                {
                    stylesToRemove.Add(style);
                    NotAppliedStyles.Add(style);
                }
                else
                {
                    if (NotAppliedStyles.Contains(style))
                    {
                        stylesToRemove.Add(style);
                    }
                    else
                    {
                        NotAppliedStyles.Add(style);
                    }
                }
                stylesToApply.Remove(style);
            }
        }
        #endregion

        #region Run in Headings
        /// <summary>
        /// Acts on the whole document or on the Word selection, applying only to paragraphs without
        /// a TC field whose style is staged for applying, and removing only from paragraphs with
        /// one whose style is staged for removal.
        /// </summary>
        private void Apply_Click(object sender, RoutedEventArgs e)
        {
            var styles = CurrentDefinitions;
            Range range = null;
            if (WholeDocument.IsChecked.GetValueOrDefault())
            {
                range = ThisAddIn.Instance.Application.ActiveDocument.Content;
            }
            else
            {
                range = ThisAddIn.Instance.Application.Selection.Range;
            }
            foreach (Paragraph paragraph in range.Paragraphs)
            {
                var paragraphStyleName = (paragraph.get_Style() as Style)?.NameLocal;
                if (paragraphStyleName == null)
                    continue;
                if (styles.TryGetValue(paragraphStyleName, out var definition))
                {
                    if (!ContainsEndsWith(paragraph, definition))
                        continue;

                    bool responseRunInHeading = HasRunInHeadingApplied(paragraph, definition);
                    if (!responseRunInHeading)
                    {
                        if (stylesToApply.Contains(paragraphStyleName))
                        {
                            ApplyRunInHeading(paragraph, definition);
                        }
                    }
                    else
                    {
                        if (stylesToRemove.Contains(paragraphStyleName))
                        {
                            RemoveRunInHeading(paragraph, definition);
                        }
                    }
                }
            }

            // The rescan rebuilds both lists from the edited document and clears all staging.
            PopulateApplyToStyles();
        }

        /// <summary>
        /// Deletes the paragraph's TC entry fields first, then resets the font from the paragraph
        /// start through the end of the first separator found, removing the manual heading
        /// formatting.
        /// </summary>
        private void RemoveRunInHeading(Paragraph paragraph, RunInHeadingDefinition definition)
        {
            // The fields are copied to a list before deletion, so deleting does not disturb the
            // collection being enumerated.
            List<Field> fields = paragraph.Range.Fields.Cast<Field>().Where(x => x.Type == WdFieldType.wdFieldTOCEntry).ToList();
            foreach (Field field in fields)
            {
                field.Delete();
            }
            string endWithValue = definition.EndsWith;
            if (definition.UseDefault)
            {
                endWithValue = SettingsManager.GetSetting("RunInHeadingEndsWith", "Styles", ". ", MsoLanguageID.msoLanguageIDNone);
            }
            Range headingTextRange = paragraph.Range;
            Find find = headingTextRange.Find;
            object findText = endWithValue;
            object matchCase = Type.Missing;
            object matchWholeWord = Type.Missing;
            object matchWildcards = Type.Missing;
            object matchSoundsLike = Type.Missing;
            object matchAllWordForms = Type.Missing;
            object forward = Type.Missing;
            object wrap = Type.Missing;
            object format = Type.Missing;
            object replaceWith = Type.Missing;
            object replace = Type.Missing;
            object matchKashida = Type.Missing;
            object matchDiactritics = Type.Missing;
            object matchAlefHamza = Type.Missing;
            object matchControl = Type.Missing;
            find.Execute(ref findText, ref matchCase, ref matchWholeWord, ref matchWildcards, ref matchSoundsLike, ref matchAllWordForms,
                ref forward, ref wrap, ref format, ref replaceWith, ref replace, ref matchKashida, ref matchDiactritics, ref matchAlefHamza, ref matchControl);
            // When found, Word moves headingTextRange onto the separator, so its End marks where
            // the heading stops.
            if (find.Found)
            {
                Range headingRange = ThisAddIn.Instance.Application.ActiveDocument.Range(paragraph.Range.Start, headingTextRange.End);
                headingRange.Font.Reset();
            }
        }

        /// <summary>
        /// Formats the paragraph text up to and including the first separator with the definition's
        /// font settings, then inserts a TC entry field at the paragraph start whose text is the
        /// part before the separator.
        /// </summary>
        private void ApplyRunInHeading(Paragraph paragraph, RunInHeadingDefinition definition)
        {
            string paragraphText = paragraph.Range.Text;
            string endWithValue = definition.EndsWith;
            if (definition.UseDefault)
            {
                endWithValue = SettingsManager.GetSetting("RunInHeadingEndsWith", "Styles", ". ", MsoLanguageID.msoLanguageIDNone);
            }

            // A zero outline level becomes 1 on the stored definition object itself, so the change
            // persists in CurrentDefinitions for later calls.
            if (definition.OutlineLevel == 0)
            {
                definition.OutlineLevel = 1;
            }

            // The string index decides the field text, while the Word Find below decides the
            // formatted range.
            int index = paragraphText.IndexOf(endWithValue);
            Range headingTextRange = paragraph.Range;

            Find find = headingTextRange.Find;
            object findText = endWithValue;
            object matchCase = Type.Missing;
            object matchWholeWord = Type.Missing;
            object matchWildcards = Type.Missing;
            object matchSoundsLike = Type.Missing;
            object matchAllWordForms = Type.Missing;
            object forward = Type.Missing;
            object wrap = Type.Missing;
            object format = Type.Missing;
            object replaceWith = Type.Missing;
            object replace = Type.Missing;
            object matchKashida = Type.Missing;
            object matchDiactritics = Type.Missing;
            object matchAlefHamza = Type.Missing;
            object matchControl = Type.Missing;
            find.Execute(ref findText, ref matchCase, ref matchWholeWord, ref matchWildcards, ref matchSoundsLike, ref matchAllWordForms,
                ref forward, ref wrap, ref format, ref replaceWith, ref replace, ref matchKashida, ref matchDiactritics, ref matchAlefHamza, ref matchControl);
            if (find.Found)
            {
                Range headingRange = ThisAddIn.Instance.Application.ActiveDocument.Range(paragraph.Range.Start, headingTextRange.End);
                headingRange.Font.Name = definition.Font;
                headingRange.Font.Size = definition.Size;
                // Word's interop uses -1 for true and 0 for false on these font flags.
                headingRange.Font.Bold = definition.Bold ? -1 : 0;
                headingRange.Font.Italic = definition.Italic ? -1 : 0;
                headingRange.Font.Underline = definition.Underline ? WdUnderline.wdUnderlineSingle : WdUnderline.wdUnderlineNone;
                headingRange.Font.AllCaps = definition.AllCaps ? -1 : 0;
                headingRange.Font.SmallCaps = definition.SmallCaps ? -1 : 0;
            }

            if (index >= 0)
            {
                paragraphText = paragraphText.Substring(0, index);
                Range headingNumberTextRange = paragraph.Range;
                Range headingRunInFieldRange = headingNumberTextRange;
                object startEnd = WdCollapseDirection.wdCollapseStart;
                // Collapsing to the start makes Fields.Add insert the field before the heading
                // text rather than replace the paragraph.
                headingRunInFieldRange.Collapse(ref startEnd);

                // Built before the numbering prefix is added, so the \o part keeps the bare
                // heading text.
                var levelText = " \\o [" + paragraphText + "] ";

                // List numbering is not part of Range.Text, so it is prefixed to the entry text by
                // hand.
                if (!string.IsNullOrWhiteSpace(headingRunInFieldRange.ListFormat?.ListString))
                    paragraphText = headingRunInFieldRange.ListFormat?.ListString + " " + paragraphText;

                // Example: "Scope. More" with separator ". ", level 1 and list string "3." gives
                // the code " "3. Scope" \l 1  \o [Scope] ".
                string values = string.Format(" \"{0}\" \\l {1} {2}", paragraphText, definition.OutlineLevel, levelText);

                Field newField = headingRunInFieldRange.Fields.Add(headingRunInFieldRange, WdFieldType.wdFieldTOCEntry, values);
            }
        }
        #endregion

        #region Apply Run In Headings
        /// <summary>
        /// Removes run-in headings from every qualifying paragraph in the document that has a TC
        /// field, ignoring the staging lists, then rescans.
        /// </summary>
        private void RemoveAllHeadings_Click(object sender, RoutedEventArgs e)
        {
            var styles = CurrentDefinitions;
            foreach (Paragraph paragraph in ThisAddIn.Instance.Application.ActiveDocument.Content.Paragraphs)
            {
                var paragraphStyleName = (paragraph.get_Style() as Style)?.NameLocal;
                if (paragraphStyleName == null)
                    continue;
                if (styles.TryGetValue(paragraphStyleName, out var definition))
                {
                    if (!ContainsEndsWith(paragraph, definition))
                        continue;

                    bool responseRunInHeading = HasRunInHeadingApplied(paragraph, definition);
                    if (responseRunInHeading)
                    {
                        RemoveRunInHeading(paragraph, definition);
                    }
                }
            }

            PopulateApplyToStyles();
        }
        #endregion

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged also bubbles up from list boxes and combo boxes inside the tabs;
            // requiring a TabItem among the removed items reacts only to real tab switches.
            if (e.RemovedItems.Count > 0 && e.RemovedItems[0] is TabItem)
            {
                // Opening the apply tab rescans the document, discarding any staging not yet
                // applied.
                if ((sender as System.Windows.Controls.TabControl).SelectedItem is System.Windows.Controls.TabItem tabItem && tabItem.Name == "ApplyHeadingsTabItem")
                {
                    PopulateApplyToStyles();
                }
                else if ((sender as System.Windows.Controls.TabControl).SelectedIndex is 3)
                {
                    // Opening the TOC tab rebuilds StylesForTOC from the current applied list,
                    // keeping earlier Use flags.
                    PopulateAppliedStyles();
                }
            }
        }

        #region Apply Run In Headings
        /// <summary>
        /// Lists every paragraph or paragraph-only style in the active document that passes
        /// FilterIn, by local name.
        /// </summary>
        private void ExecuteFilter(RunInHeadingsFilter filter)
        {
            List<string> filteredStyles = new List<string>();
            foreach (Style style in ThisAddIn.Instance.Application.ActiveDocument.Styles)
            {
                if ((style.Type == WdStyleType.wdStyleTypeParagraph || style.Type == WdStyleType.wdStyleTypeParagraphOnly) && FilterIn(style, filter))
                {
                    filteredStyles.Add(style.NameLocal);
                }
            }
            StylesListBox.ItemsSource = filteredStyles;
        }

        /// <summary>
        /// First applies the Defined/Undefined choice against CurrentDefinitions; then, if
        /// body-text or numbered styles are requested, the style must match at least one requested
        /// kind, and with neither requested every style passes.
        /// </summary>
        private bool FilterIn(Style style, RunInHeadingsFilter filter)
        {
            bool response = true;
            if (filter.ShowStyles == ShowStylesEnum.Defined && !CurrentDefinitions.ContainsKey(style.NameLocal))
            {
                response = false;
            }
            if (filter.ShowStyles == ShowStylesEnum.Undefined && CurrentDefinitions.ContainsKey(style.NameLocal))
            {
                response = false;
            }
            if (response)
            {
                if (filter.NumberedStyles || filter.BodyTextStyles)
                {
                    bool postojiZadovoljenjeSiteNeki = false;
                    if (filter.BodyTextStyles)
                    {
                        // A ListLevelNumber of 0 counts as a body-text style.
                        if (style.ListLevelNumber == 0)
                        {
                            postojiZadovoljenjeSiteNeki = true;
                        }
                    }
                    if (filter.NumberedStyles)
                    {
                        if (filter.AllLevels)
                        {
                            postojiZadovoljenjeSiteNeki = postojiZadovoljenjeSiteNeki || (style.ListLevelNumber > 0);
                        }
                        else
                        {
                            // The range is inclusive on both ends. Example: range 2 to 3 admits
                            // levels 2 and 3 but not 1; with From above To no numbered style
                            // passes.
                            postojiZadovoljenjeSiteNeki = postojiZadovoljenjeSiteNeki || (style.ListLevelNumber >= filter.LevelsRange.Key && style.ListLevelNumber <= filter.LevelsRange.Value);
                        }
                    }
                    response &= postojiZadovoljenjeSiteNeki;
                }
            }
            return response;
        }
        #endregion
    }
}
