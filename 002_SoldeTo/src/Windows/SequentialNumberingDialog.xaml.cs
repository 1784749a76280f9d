/*
 * Builds a dialog that inserts a Word SEQ field numbering at the current selection of the active
 * document. On construction it scans the document's SEQ fields to find which headings (sequence
 * identifiers) exist and what number format each uses. It fills the heading and format combo
 * boxes, restores the formatting toggles from the registry and draws a preview. Changing the
 * heading sets the format and enables or disables continuing an existing sequence, and every
 * option change recomputes the preview. RefreshPreview does nothing until canPreview is set, so
 * calls made while the combo boxes are being filled have no effect.
 */
using SoldeTo.Common;
using SoldeTo.Common.Language;
using Microsoft.Office.Interop.Word;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Wd = Microsoft.Office.Interop.Word;

namespace SoldeTo.Windows {
    /// <summary>
    /// Interaction logic for SequentialNumberingDialog.xaml
    /// </summary>
    public partial class SequentialNumberingDialog : VelvirenWindow {

        private Document document;
        /// <summary>
        /// One entry per distinct heading in the document, pairing the format read from the first
        /// SEQ field with that heading with the heading text; HeadingCb_SelectionChanged matches
        /// the selected identifier against it.
        /// </summary>
        private List<KeyValuePair<SequentialNumberFormat, string>> foundNumberingFormats;
        private bool canPreview;
        /// <summary>
        /// Identifier stored for the "None" heading; every comparison against it ignores case.
        /// </summary>
        private const string EMPTY_SEQUENCE = "Lxemptysequence";
        /// <summary>
        /// Bit flags packed into the single integer saved in the registry; for example 5 means
        /// quotation marks plus underline.
        /// </summary>
        private const int QUOTATION_MARKS_BIT = 1;
        private const int BOLD_BIT = 2;
        private const int UNDERLINE_BIT = 4;
        private const int ITALIC_BIT = 8;
        private const string SEQUENTIALNUMBERING_SETTINGS = "SequentialNumberingSettings";
        private const string START_QUOT = "\"";
        private const string END_QUOT = "\"";
        /// <summary>
        /// True when some field uses the bare empty identifier without a format suffix;
        /// GetHeadingText then keeps that bare form so the existing fields are continued.
        /// </summary>
        private bool isLegacyDoc;
        /// <summary>
        /// Joins the heading and the number so Word does not wrap between them.
        /// </summary>
        private const string NON_BREAKING_SPACE = "\u00A0";

        public SequentialNumberingDialog() {
            InitializeComponent();
            this.document = ThisAddIn.Instance.Application.ActiveDocument;
            // The format combo must be filled first: PopulateHeadingCombobox calls
            // HeadingCb_SelectionChanged, which reads foundNumberingFormats and sets FormatCb.
            PopulateFormatCombobox();
            PopulateHeadingCombobox();
            // Enabled only after both combos are filled and before the saved toggles are read, so
            // the first real preview already shows the restored quotation marks.
            canPreview = true;
            ReadButtonsState();
            RefreshPreview();
        }

        private void RefreshPreview() {
            if (!canPreview) {
                return;
            }

            var number = string.Empty;
            // headingText is the visible heading ("" for None); selectedHeading is the identifier
            // that field codes are compared against.
            var headingText = GetHeadingText();
            var selectedHeading = GetHeadingText(true);
            
            if (!string.IsNullOrWhiteSpace(headingText)) {
                number = headingText + NON_BREAKING_SPACE;
            }

            var numberAsInt = 1;
            // Only the main text story is scanned, so in headers, footnotes and similar stories
            // the preview always shows 1.
            var selection = ThisAddIn.Instance.Application.ActiveWindow.Selection.Range;
            if (selection.StoryType == WdStoryType.wdMainTextStory) {
                if (ContinueExisting.IsChecked.GetValueOrDefault()) {
                    // Collects every SEQ field from the start of the document up to the end of the
                    // selection, each as an (identifier, \r restart value) pair.
                    var fieldsList = document.Range(0, selection.End)
                        .Fields
                        .Cast<Field>()
                        .Where(x => x.Type == WdFieldType.wdFieldSequence)
                        .ToList()
                        .Select(x => new KeyValuePair<string, int?>(GetHeadingFromField(x), GetRestartAtFromField(x)))
                        .ToList();

                    // Walks backwards: each matching field without \r adds one, and the first one
                    // with \r adds its restart value and stops. With fields "Exhibit \r 1",
                    // "Exhibit", "Exhibit" before the cursor, 1 becomes 2, then 3, then 4 at the
                    // restart field.
                    for (var i = fieldsList.Count - 1; i >= 0; i--) {
                        if (fieldsList[i].Key == selectedHeading) {
                            if (fieldsList[i].Value == null) {
                                numberAsInt++;
                            } else {
                                numberAsInt += fieldsList[i].Value.Value;
                                break;
                            }
                        }
                    }
                }
            }

            var numbersToAdd = ConvertNumber(numberAsInt, (SequentialNumberFormat)FormatCb.SelectedValue);
            if (UseQuotationMarks.IsChecked.GetValueOrDefault()) {
                numbersToAdd = START_QUOT + numbersToAdd + END_QUOT;
            }

            // For example, heading Exhibit, count 3, Numeric and quotation marks give Exhibit, a
            // non-breaking space and "3" in quotes.
            number += numbersToAdd;
            PreviewTb.Text = number;
        }

        /// <summary>
        /// Maps the chosen format onto the extension conversions and then forces the case; unknown
        /// values fall back to plain decimal digits.
        /// </summary>
        private string ConvertNumber(int number, SequentialNumberFormat selectedValue) {

            switch (selectedValue) {
                case SequentialNumberFormat.Numeric:
                    return number.ToString();
                case SequentialNumberFormat.RomanLower:
                    return number.ToRoman().ToLower();
                case SequentialNumberFormat.RomanUpper:
                    return number.ToRoman().ToUpper();
                case SequentialNumberFormat.AlphaLower:
                    return number.ToAlphabetical().ToLower();
                case SequentialNumberFormat.AlphaUpper:
                    return number.ToAlphabetical().ToUpper();
                default:
                    return number.ToString();
            }
        }

        /// <summary>
        /// Returns the integer after the first \r switch, read up to the next backslash and
        /// trimmed. For " SEQ Exhibit \r 5 \* ROMAN ", the text " 5 " yields 5. It returns null
        /// when there is no \r or the text is not an integer.
        /// </summary>
        private int? GetRestartAtFromField(Field field) {
            var code = field.Code.Text;
            var resetAtIndex = code.IndexOf("\\r");
            if (resetAtIndex != -1) {
                var nextBackWackIndex = code.IndexOf("\\", resetAtIndex + 2);
                int result;
                var fieldText = (nextBackWackIndex == -1 ? code.Substring(resetAtIndex + 2) : code.Substring(resetAtIndex + 2, nextBackWackIndex - resetAtIndex - 2)).Trim();
                if (int.TryParse(fieldText, out result)) {
                    return result;
                }
            }
            return null;
        }

        private void PopulateFormatCombobox() {
            // DistinctBy keeps the first field found for each heading, so that field's format
            // stands for the whole sequence.
            var items = document.Fields.Cast<Field>()
                    .Where(x => x.Type == WdFieldType.wdFieldSequence)
                    .Select(x => new KeyValuePair<Field, string>(x, GetHeadingFromField(x)))
                    .DistinctBy(y => y.Value)
                    .ToList();

            this.foundNumberingFormats = items.Select(x => new KeyValuePair<SequentialNumberFormat, string>(GetNumberFormatFromField(x.Key), x.Value)).ToList();

            var itemsList = new List<KeyValuePair<String, SequentialNumberFormat>>() {
                new KeyValuePair<string, SequentialNumberFormat>(LanguageManager.GetTranslation(1023, "Numeric (1, 2, 3)"), SequentialNumberFormat.Numeric),
                new KeyValuePair<string, SequentialNumberFormat>(LanguageManager.GetTranslation(1024, "Alpha uppercase (A, B, C)"), SequentialNumberFormat.AlphaUpper),
                new KeyValuePair<string, SequentialNumberFormat>(LanguageManager.GetTranslation(1025, "Alpha lowercase (a, b, c)"), SequentialNumberFormat.AlphaLower),
                new KeyValuePair<string, SequentialNumberFormat>(LanguageManager.GetTranslation(1026, "Roman uppercase (I, II, III)"), SequentialNumberFormat.RomanUpper),
                new KeyValuePair<string, SequentialNumberFormat>(LanguageManager.GetTranslation(1027, "Roman lowercase (i, ii, iii)"), SequentialNumberFormat.RomanLower)
            };

            // The five fixed formats are shown by translated label, and SelectedValue yields the
            // enum; index 0 is Numeric.
            FormatCb.ItemsSource = itemsList;
            FormatCb.DisplayMemberPath = "Key";
            FormatCb.SelectedValuePath = "Value";
            FormatCb.SelectedIndex = 0;
        }

        /// <summary>
        /// Only the first \* switch is examined, and its text is matched case-sensitively by
        /// prefix. "\* ROMAN" gives RomanUpper; "\* MERGEFORMAT", or no switch, gives Numeric.
        /// </summary>
        private SequentialNumberFormat GetNumberFormatFromField(Field field) {
            var code = field.Code.Text;

            var lastBackWackIndex = code.IndexOf("\\*");
            if (lastBackWackIndex >= 0) {
                var format = code.Substring(lastBackWackIndex + 2).Trim();
                if (format.StartsWith("Arabic")) {
                    return SequentialNumberFormat.Numeric;
                } else if (format.StartsWith("ALPHABETIC")) {
                    return SequentialNumberFormat.AlphaUpper;
                } else if (format.StartsWith("alphabetic")) {
                    return SequentialNumberFormat.AlphaLower;
                } else if (format.StartsWith("ROMAN")) {
                    return SequentialNumberFormat.RomanUpper;
                } else if (format.StartsWith("roman")) {
                    return SequentialNumberFormat.RomanLower;
                }
            }

            return SequentialNumberFormat.Numeric;
        }

        private void PopulateHeadingCombobox() {
            // Keeps document order and duplicates; the last entry picks the initial selection
            // below.
            List<string> existingItems = document.Fields.Cast<Field>()
                .Where(x => x.Type == WdFieldType.wdFieldSequence)
                .Select(x => GetHeadingFromField(x))
                .ToList();

            var foundUniqueFieldsList = existingItems.Distinct().ToList();
            isLegacyDoc = existingItems.Any(x => x.ToLower() == EMPTY_SEQUENCE.ToLower());
            var standardHeadings = GetStandardHeadings();

            // The same list as foundUniqueFieldsList, not a lowered copy, so custom headings keep
            // their case.
            var lowerExistingItems = foundUniqueFieldsList;
            var lowerStandardItems = standardHeadings.Select(x => x.Value.ToLower()).ToList();
            for (var i = lowerExistingItems.Count - 1; i >= 0; i--) {
                // Drops identifiers that equal a standard heading, ignoring case, or that contain
                // the empty identifier, including its format-suffixed forms.
                if (lowerStandardItems.Contains(lowerExistingItems[i]?.ToLower()) || lowerExistingItems[i].ToLower().Contains(EMPTY_SEQUENCE.ToLower())) {
                    lowerExistingItems.RemoveAt(i);
                }
            }

            // Standard headings come first, then custom identifiers, each shown as itself.
            var headingItemsList = standardHeadings.ToList();
            headingItemsList.AddRange(lowerExistingItems.Select(x => new KeyValuePair<string, string>(x, x)));

            HeadingCb.ItemsSource = headingItemsList;
            HeadingCb.SelectedValuePath = "Value";
            HeadingCb.DisplayMemberPath = "Key";

            // Preselects the heading of the last SEQ field in the document. If that field belongs
            // to an unnamed sequence, or the document has no SEQ fields, "None" is selected.
            if (existingItems.Count > 0) {
                var last = existingItems.Last();
                var first = !last.ToLower().Contains(EMPTY_SEQUENCE.ToLower()) ? last : standardHeadings[0].Value;

                HeadingCb.SelectedValue = first;
            } else {
                HeadingCb.SelectedIndex = 0;
            }

            // Called directly to sync the format, the continue option and the preview with the
            // initial selection.
            HeadingCb_SelectionChanged(null, null);
        }

        /// <summary>
        /// "None" always comes first with the empty identifier as its value; the other headings are
        /// sorted by translated text and use it as both label and value.
        /// </summary>
        private List<KeyValuePair<string, string>> GetStandardHeadings() {
            var initialValue = new List<KeyValuePair<string, string>>() {
                new KeyValuePair<string,string>(LanguageManager.GetTranslation(350, "None"), EMPTY_SEQUENCE)
            };

            initialValue.AddRange(new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>(LanguageManager.GetTranslation(411, "Exhibit"), LanguageManager.GetTranslation(411, "Exhibit")),
                    new KeyValuePair<string, string>(LanguageManager.GetTranslation(1021, "Item"), LanguageManager.GetTranslation(1021, "Item")),
                    new KeyValuePair<string, string>(LanguageManager.GetTranslation(412, "Schedule"), LanguageManager.GetTranslation(412, "Schedule")),
                    new KeyValuePair<string, string>(LanguageManager.GetTranslation(1022, "Section"), LanguageManager.GetTranslation(1022, "Section")),
                    new KeyValuePair<string, string>(LanguageManager.GetTranslation(84, "Table"), LanguageManager.GetTranslation(84, "Table"))
                }.OrderBy(x => x.Value));

            return initialValue;
        }

        /// <summary>
        /// Skips the first token of the field code (the field name), then takes the quoted
        /// identifier or the first word, and upper-cases its first letter. For " SEQ exhibit \*
        /// ARABIC " this gives Exhibit, and for SEQ "My List" \r 1 it gives My List. Splitting and
        /// rejoining turns runs of spaces into single spaces.
        /// </summary>
        private string GetHeadingFromField(Field field) {
            var fieldCode = field.Code.Text.Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            var heading = "";
            var restOfHeading = string.Join(" ", fieldCode.Skip(1));
            if (restOfHeading.Length > 0) {
                if (restOfHeading[0] == '"') {
                    var endQuote = restOfHeading.IndexOf('"', 1);
                    heading = restOfHeading.Substring(1, endQuote - 1);
                } else {
                    var firstSpace = restOfHeading.IndexOf(' ');
                    heading = firstSpace == -1 ? restOfHeading : restOfHeading.Substring(0, firstSpace);
                }
            }
            if (heading.Length == 0) {
                return heading;
            }
            return heading[0].ToString().ToUpper() + new string(heading.Skip(1).ToArray());
        }

        private void Ok_Click(object sender, RoutedEventArgs e) {
            // The restart flag is passed only when a matching sequence exists, so a brand-new
            // sequence never requests a restart even though RestartAt1 is checked.
            SequentialNumbering.InsertSequentialNumber(document, GetHeadingText(), GetHeadingText(true), (SequentialNumberFormat)FormatCb.SelectedValue, UseQuotationMarks.IsChecked.GetValueOrDefault(),
                RestartAt1.IsChecked.GetValueOrDefault() && ContinueExisting.IsEnabled, BtnBold.IsChecked.GetValueOrDefault(), BtnUnderline.IsChecked.GetValueOrDefault(), BtnItalic.IsChecked.GetValueOrDefault());

            SaveButtonsState();

            Close();
            // Runs after insertion so every SEQ field in the document is renumbered, including
            // those after the new one.
            SequentialNumbering.UpdateAllSeqFields(document);
        }

        private void ReadButtonsState() {
            // A null value means nothing was stored yet, so the toggles keep their initial state.
            var regkey = RegistryManager.GetIntRegistryValue(SEQUENTIALNUMBERING_SETTINGS);

            if (regkey != null) {
                UseQuotationMarks.IsChecked = (regkey & QUOTATION_MARKS_BIT) > 0;
                BtnBold.IsChecked = (regkey & BOLD_BIT) > 0;
                BtnUnderline.IsChecked = (regkey & UNDERLINE_BIT) > 0;
                BtnItalic.IsChecked = (regkey & ITALIC_BIT) > 0;
            }
        }

        private void SaveButtonsState() {
            // For example, bold plus italic gives 2 | 8 = 10.
            int result = 0;
            if (UseQuotationMarks.IsChecked.GetValueOrDefault()) {
                result |= QUOTATION_MARKS_BIT;
            }
            if (BtnBold.IsChecked.GetValueOrDefault()) {
                result |= BOLD_BIT;
            }
            if (BtnUnderline.IsChecked.GetValueOrDefault()) {
                result |= UNDERLINE_BIT;
            }
            if (BtnItalic.IsChecked.GetValueOrDefault()) {
                result |= ITALIC_BIT;
            }
            RegistryManager.SaveToRegistry(SEQUENTIALNUMBERING_SETTINGS, result);
        }

        private string GetHeadingText(bool includeEmptyIdentifier = false) {
            // Used when nothing is selected, as with text typed into an editable combo; spaces
            // become non-breaking so the identifier stays one word.
            var selectedHeading = HeadingCb.Text.Replace(" ", "\u00A0");
            if (this.HeadingCb.SelectedItem != null) {
                var currentFormat = (int)(SequentialNumberFormat)(this.FormatCb.SelectedValue);
                var selected = (KeyValuePair<string, string>)HeadingCb.SelectedItem;
                selectedHeading = selected.Value;

                // Without the flag, None yields an empty visible heading.
                if (!includeEmptyIdentifier && selectedHeading == EMPTY_SEQUENCE) {
                    selectedHeading = "";
                }
                // With the flag, outside legacy documents, None becomes the empty identifier
                // suffixed with the format's integer value, so unnamed sequences in different
                // formats count separately.
                if (includeEmptyIdentifier && !isLegacyDoc && selectedHeading.ToLower() == EMPTY_SEQUENCE.ToLower()) {
                    selectedHeading = string.Format("{0}_{1}", EMPTY_SEQUENCE, currentFormat);
                }
            }
            return selectedHeading;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e) {
            Close();
        }

        private void HeadingCb_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            var selectedHeading = GetHeadingText(true);

            // The Any check guards the FirstOrDefault result, which would otherwise be a default
            // pair.
            var existingFormat = foundNumberingFormats.Where(x => x.Value == selectedHeading).FirstOrDefault();
            if (!foundNumberingFormats.Any(x => x.Value == selectedHeading)) {
                // With no existing sequence the choice resets to Numeric, numbering starts at 1,
                // and continuing is disabled.
                FormatCb.SelectedIndex = 0;
                ContinueExisting.IsEnabled = false;
                RestartAt1.IsChecked = true;
            } else {
                // For an existing sequence its format is adopted and continuing is switched on, so
                // the new number follows the earlier ones.
                FormatCb.SelectedValue = existingFormat.Key;
                ContinueExisting.IsEnabled = true;
                ContinueExisting.IsChecked = true;
            }

            RefreshPreview();
        }

        private void ContinueExisting_Checked(object sender, RoutedEventArgs e) {
            RefreshPreview();
        }

        private void FormatCb_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            RefreshPreview();
        }

        private void HeadingCb_LostFocus(object sender, RoutedEventArgs e) {
            // Re-syncs after a heading is typed rather than picked, since typing may not raise a
            // selection change.
            HeadingCb_SelectionChanged(null, null);
        }

        private void UseQuotationMarks_Checked(object sender, RoutedEventArgs e) {
            RefreshPreview();
        }
    }
}
