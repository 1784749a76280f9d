/*
 * Provides a WPF dialog in a Word add-in for editing font settings: font name, size, colour,
 * underline, bold, italic and capitals. The constructor picks one preferences object to edit and
 * copies its values into the controls through SyncUiWithFontPreferences. Each control change
 * rebuilds a sample in the preview document through RenderPreview. Nothing is written back until
 * OK: the controls are then copied into the active preferences (and optionally the unnumbered and
 * numbering ones), or into every level of AllLevels. After that the window closes and the OK
 * callback runs; Cancel only closes, leaving the passed objects as they were.
 */
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using SoldeTo.Common.Language;
using SoldeTo.Windows.ParagraphNumbering.Model;
using SoldeTo.Windows.ParagraphNumbering.Util;
using SoldeTo.Util;

namespace SoldeTo.Windows.ParagraphNumbering
{
    public partial class ParagraphNumberingFontPickerWindow : VelvirenWindow
    {
        /// <summary>
        /// Suffixes that TrimWeight strips from a font name such as "Arial Bold"; the leading space
        /// is part of the match, so a name ending in "Bold" with no space before it is not split.
        /// </summary>
        private const string BOLD = " Bold";
        private const string ITALIC = " Italic";
        /// <summary>
        /// Underscores shown before and after the sample run; they are added as plain inlines, so
        /// only the run in between carries the chosen formatting.
        /// </summary>
        private const string SAMPLE_TEXT_PREFIX = "____";
        private const string SAMPLE_TEXT_SUFFIX = "____";
        /// <summary>
        /// Translated once, when the type is first used, and shared by every window instance.
        /// </summary>
        private static string SAMPLE_TEXT = LanguageManager.GetTranslation(LanguageConstants.Sample, "Sample");
        /// <summary>
        /// Used in place of Typography capitals for the all-caps preview, so the sample text itself
        /// is swapped to upper case.
        /// </summary>
        private static readonly string SAMPLE_TEXT_UPPERCASE = SAMPLE_TEXT.ToUpperInvariant();
        /// <summary>
        /// Invoked after OK, once the preferences have been written and the window closed, so the
        /// callback sees the updated values.
        /// </summary>
        private readonly Action onOkAction;

        public bool EnableSmallCapsCheckBox { get; }
        public bool EnableParagraphFontSpecificOptions { get; set; }

        /// <summary>
        /// Pairs of display label and point size, filled once by the static constructor.
        /// </summary>
        public static List<KeyValuePair<string, int>> FontSizes { get; set; } = new List<KeyValuePair<string, int>>();

        /// <summary>
        /// Font names reported by the running Word application, sorted; a name's index here is what
        /// selects it in CbFonts.
        /// </summary>
        public static List<string> SystemFonts { get; set; }

        public static List<UnderliningOption> UnderliningOptions { get; set; }

        private FontPreferences NumberingFontPreferences { get; }

        private FontPreferences UnNumberedParagraphFontPreferences { get; }

        private List<ParagraphNumberingLevel> AllLevels { get; }

        /// <summary>
        /// The single object the dialog loads from and writes to; when several are passed, the
        /// paragraph preferences win over the unnumbered ones, which win over the numbering ones.
        /// </summary>
        private FontPreferences ActiveFontPreferences { get; }

        /// <summary>
        /// Base preferences taken from the baseFontPreferences argument; a name or size equal to
        /// these is stored as "inherit" (empty name, UndefinedSizeMacro) rather than as an explicit
        /// value.
        /// </summary>
        private FontPreferences ParagraphFontPreferences { get; }

        static ParagraphNumberingFontPickerWindow()
        {
            // Gives 8 to 12 in steps of 1, 14 to 28 in steps of 2, then 36, 48, 60 and 72, with a
            // final "Undefined" entry carrying UndefinedSizeMacro as its value.
            for (var i = 8; i <= 12; i++)
                FontSizes.Add(new KeyValuePair<string, int>(i.ToString(), i));
            for (var i = 14; i <= 28; i += 2)
                FontSizes.Add(new KeyValuePair<string, int>(i.ToString(), i));
            for (var i = 36; i <= 72; i += 12)
                FontSizes.Add(new KeyValuePair<string, int>(i.ToString(), i));
            FontSizes.Add(new KeyValuePair<string, int>(LanguageManager.GetTranslation(LanguageConstants.Undefined, "Undefined"), FontPreferences.UndefinedSizeMacro));

            // Reads the font list from Word at type initialisation, so the add-in instance and its
            // application must already exist when the first window is built.
            SystemFonts = ThisAddIn.Instance.Application.FontNames.Cast<string>()
                .OrderBy(q => q)
                .ToList();

            UnderliningOptions = new List<UnderliningOption>
            {
                new UnderliningOption(LanguageManager.GetTranslation(LanguageConstants.None, "None"), WdUnderline.wdUnderlineNone),
                new UnderliningOption(LanguageManager.GetTranslation(LanguageConstants.UnderliningSingle, "Single"), WdUnderline.wdUnderlineSingle),
                new UnderliningOption(LanguageManager.GetTranslation(LanguageConstants.UnderliningWord, "Words"), WdUnderline.wdUnderlineWords),
                new UnderliningOption(LanguageManager.GetTranslation(LanguageConstants.UnderliningDouble, "Double"), WdUnderline.wdUnderlineDouble),
                new UnderliningOption(LanguageManager.GetTranslation(LanguageConstants.UnderliningDotted, "Dotted"), WdUnderline.wdUnderlineDotted),
                new UnderliningOption(LanguageManager.GetTranslation(LanguageConstants.UnderliningDash, "Dash"), WdUnderline.wdUnderlineDash),
                new UnderliningOption(LanguageManager.GetTranslation(LanguageConstants.UnderliningDashDot, "DashDot"), WdUnderline.wdUnderlineDotDash),
                new UnderliningOption(LanguageManager.GetTranslation(LanguageConstants.UnderliningDashDotDot, "DashDotDot"), WdUnderline.wdUnderlineDotDotDash),
                new UnderliningOption(LanguageManager.GetTranslation(LanguageConstants.UnderliningWave, "Wave"), WdUnderline.wdUnderlineWavy),
                new UnderliningOption(LanguageManager.GetTranslation(LanguageConstants.UnderliningThick, "Thick"), WdUnderline.wdUnderlineThick)
            };
        }

        public ParagraphNumberingFontPickerWindow(
            Action onOkAction = null,
            FontPreferences numberingFontPreferences = null,
            ParagraphFontPreferences paragraphFontPreferences = null,
            ParagraphFontPreferences unNumberedParagraphForntPreferences = null,
            bool enableSmallCapsCheckBox = true,
            bool enableParagraphFontSpecificOptions = false,
            ParagraphFontPreferences baseFontPreferences = null,
            List<ParagraphNumberingLevel> allLevels = null)
        {
            InitializeComponent();
            this.onOkAction = onOkAction;
            if (enableParagraphFontSpecificOptions)
                Title = LanguageManager.GetTranslation(LanguageConstants.ParagraphFontFormatting, "Paragraph Font Formatting");
            else
                Title = LanguageManager.GetTranslation(LanguageConstants.NumberFontFormatting, "Number Font Formatting");
            NumberingFontPreferences = numberingFontPreferences;
            UnNumberedParagraphFontPreferences = unNumberedParagraphForntPreferences;
            EnableSmallCapsCheckBox = enableSmallCapsCheckBox;
            // The later assignments overwrite the earlier ones, which gives the precedence:
            // paragraph, then unnumbered, then numbering.
            if (numberingFontPreferences != null)
            {
                ActiveFontPreferences = numberingFontPreferences;
            }
            if (unNumberedParagraphForntPreferences != null)
            {
                ActiveFontPreferences = unNumberedParagraphForntPreferences;
            }
            if (paragraphFontPreferences != null)
            {
                ActiveFontPreferences = paragraphFontPreferences;
            }
            if (baseFontPreferences != null)
            {
                ParagraphFontPreferences = baseFontPreferences;
            }

            AllLevels = allLevels;
            EnableParagraphFontSpecificOptions = enableParagraphFontSpecificOptions;
            // Bindings in the XAML resolve against the window's own properties, such as FontSizes
            // and UnderliningOptions.
            DataContext = this;
            InitUi();
        }

        private void InitUi()
        {
            SyncUiWithFontPreferences();
        }

        private UnderliningOption GetUnderliningOption(WdUnderline underlineType)
        {
            return UnderliningOptions.FirstOrDefault(it => it.Value == underlineType);
        }

        /// <summary>
        /// Loads the active preferences into the controls; a missing size counts as 12, a missing
        /// colour as black and a missing underline as none.
        /// </summary>
        private void SyncUiWithFontPreferences() 
        {
            if (ActiveFontPreferences is ParagraphFontPreferences activePreferences)
            {
                CbIsSmallCaps.IsChecked = activePreferences.IsSmallCaps;
                CbApplyToUnnumberedStyle.IsChecked = activePreferences.ApplyToUnnumbererdStyle;
                CbNumberInheritsParagraphFont.IsChecked = activePreferences.ApplyToNumberStyle;
            }            
            // An undefined size falls back to the base size. E.g. active UndefinedSizeMacro with
            // base 14 gives fontSize 14.
            var fontSize = ActiveFontPreferences.Size ?? 12;
            if (fontSize == FontPreferences.UndefinedSizeMacro && ParagraphFontPreferences != null)
            {
                fontSize = ParagraphFontPreferences.Size ?? 12;
            }
            // The list item is selected only when the active size is itself a whole listed value:
            // 12 selects "12", 10.5 fails the floor test and shows "10.5", and a size taken from
            // the base differs from the macro, so it is shown as text.
            if (fontSize == Math.Floor(ActiveFontPreferences.Size ?? 12) && FontSizes.Select(x => x.Value).Contains((int)fontSize))
                CbFontSizes.SelectedValue = fontSize;
            else
                CbFontSizes.Text = fontSize.ToString("0.#");

            var fontName = ActiveFontPreferences.Name;
            // An empty name means the font is inherited, so the base name is shown when base
            // preferences exist.
            if (fontName == string.Empty && ParagraphFontPreferences != null)
            {
                fontName = ParagraphFontPreferences.Name;
            }
            fontName = TrimWeight(fontName, out var foundWeights);

            // IndexOf returns -1 for a name Word does not list, which leaves CbFonts with no
            // selection.
            CbFonts.SelectedIndex = SystemFonts.IndexOf(fontName);
            FontColor.SelectedColor = (Color)ColorConverter.ConvertFromString(ActiveFontPreferences.HexColor ?? "#000000");
            CbUnderliningType.SelectedItem = GetUnderliningOption(ActiveFontPreferences.UnderlineType ?? WdUnderline.wdUnderlineNone);
            // Bold or italic found as a suffix of the stored name turns the checkbox on even if
            // the flag itself is false.
            CbIsBold.IsChecked = foundWeights.Contains(BOLD) || ActiveFontPreferences.IsBold.GetValueOrDefault();
            CbIsItalic.IsChecked = foundWeights.Contains(ITALIC) || ActiveFontPreferences.IsItalic.GetValueOrDefault();
            CbIsAllCaps.IsChecked = ActiveFontPreferences.IsAllCaps;
        }

        /// <summary>
        /// Splits weight suffixes off a font name only for Arial and Times New Roman; every other
        /// name comes back unchanged with an empty weight list.
        /// </summary>
        private string TrimWeight(string fontToUse, out List<string> foundWeights)
        {
            var fontsToTrimWeightFrom = new List<string>
            {
                "Arial",
                "Times New Roman"
            };

            // A name Word lists exactly, such as a real "Arial Black" entry, is never split.
            if (fontToUse == null || SystemFonts.Contains(fontToUse))
            {
                foundWeights = new List<string>();
                return fontToUse;
            }

            var trimmedFontName = fontToUse.Trim();
            var weightBlackList = new List<string>
            {
                BOLD,
                ITALIC
            };
            trimmedFontName = Utils.TrimEndStrings(trimmedFontName, weightBlackList, out foundWeights);

            // Only these two base names keep the stripped form; otherwise the found weights are
            // discarded and the original, untrimmed name is returned.
            if (fontsToTrimWeightFrom.Contains(trimmedFontName))
                return trimmedFontName;

            foundWeights.Clear();
            return fontToUse;
        }

        /// <summary>
        /// Writes the controls into the active preferences, then copies the same values into the
        /// unnumbered preferences and the numbering preferences when their checkboxes are ticked.
        /// </summary>
        private void SyncFontPreferencesWithUi()
        {
            SyncFontPreferencesWithUi(ActiveFontPreferences);
            if (ActiveFontPreferences is ParagraphFontPreferences activePreferences)
            {
                activePreferences.IsSmallCaps = CbIsSmallCaps.IsChecked.Value;
                activePreferences.ApplyToUnnumbererdStyle = CbApplyToUnnumberedStyle.IsChecked.Value;
                activePreferences.ApplyToNumberStyle = CbNumberInheritsParagraphFont.IsChecked.Value;
                if (CbApplyToUnnumberedStyle.IsChecked.Value)
                {
                    SyncFontPreferencesWithUi(UnNumberedParagraphFontPreferences);
                }
                if (CbNumberInheritsParagraphFont.IsChecked.Value && NumberingFontPreferences != null)
                {
                    SyncFontPreferencesWithUi(NumberingFontPreferences);
                }
            }
        }

        /// <summary>
        /// Writes the controls into every level's paragraph font, plus its continuation font and
        /// number font under the same checkbox rules as the single-level path. Explicit values are
        /// written here, with no collapsing to "inherit".
        /// </summary>
        private void SyncAllLevelsFontPreferencesWithUi()
        {
            foreach (var level in AllLevels)
            {
                SyncLevelFontPreferencesWithUi(level.ParagraphFormat.FontPreferences);
                if (CbApplyToUnnumberedStyle.IsChecked.Value)
                {
                    SyncLevelFontPreferencesWithUi(level.ContinuationParagraphFormat.FontPreferences);
                }
                if (CbNumberInheritsParagraphFont.IsChecked.Value && NumberingFontPreferences != null)
                {
                    SyncLevelFontPreferencesWithUi(level.FontPreferences);
                }
            }
        }

        /// <summary>
        /// Each property is written only when its control has a value, so an empty font selection
        /// or unparsable size text keeps what the level already had.
        /// </summary>
        private void SyncLevelFontPreferencesWithUi(FontPreferences fontPreferences)
        {
            if (CbFonts.SelectedItem != null)
            {
                fontPreferences.Name = CbFonts.SelectedItem.ToString();
            }
            if (CbFontSizes.SelectedValue != null)
            {
                // Selecting "Undefined" stores UndefinedSizeMacro here as-is.
                fontPreferences.Size = Convert.ToInt32(CbFontSizes.SelectedValue);
            }
            else if (float.TryParse(CbFontSizes.Text, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var fontSize))
            {
                fontPreferences.Size = fontSize;
            }

            if (FontColor.SelectedColor != null)
            {
                fontPreferences.HexColor = new ColorConverter().ConvertToString(FontColor.SelectedColor);
            }
            if (CbUnderliningType.SelectedItem != null)
            {
                fontPreferences.UnderlineType = ((UnderliningOption)CbUnderliningType.SelectedItem).Value;
            }

            fontPreferences.IsBold = CbIsBold.IsChecked.Value;
            fontPreferences.IsItalic = CbIsItalic.IsChecked.Value;
            fontPreferences.IsAllCaps = CbIsAllCaps.IsChecked.Value;
            if (fontPreferences is ParagraphFontPreferences paragraphPreferences)
            {
                paragraphPreferences.IsSmallCaps = CbIsSmallCaps.IsChecked.Value;
            }
        }

        /// <summary>
        /// Unlike the per-level writer, this one always assigns the name and colour. It turns
        /// values equal to the base into "inherit": a matching name becomes "" and a matching size
        /// becomes UndefinedSizeMacro.
        /// </summary>
        private void SyncFontPreferencesWithUi(FontPreferences fontPreferences)
        {
            fontPreferences.Name = ParagraphFontPreferences != null && CbFonts.SelectedItem?.ToString() == ParagraphFontPreferences.Name ? "" : CbFonts.SelectedItem?.ToString();
            if (CbFontSizes.SelectedValue != null)
            {
                fontPreferences.Size = Convert.ToInt32(CbFontSizes.SelectedValue);
            }
            else if (float.TryParse(CbFontSizes.Text, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var fontSize))
            {
                fontPreferences.Size = fontSize;
            }
            if (ParagraphFontPreferences != null && fontPreferences.Size == ParagraphFontPreferences.Size)
            {
                fontPreferences.Size = FontPreferences.UndefinedSizeMacro;
            }

            fontPreferences.HexColor = new ColorConverter().ConvertToString(FontColor.SelectedColor);
            if (CbUnderliningType.SelectedItem != null)
            {
                fontPreferences.UnderlineType = ((UnderliningOption)CbUnderliningType.SelectedItem).Value;
            }
            fontPreferences.IsBold = CbIsBold.IsChecked.Value;
            fontPreferences.IsItalic = CbIsItalic.IsChecked.Value;
            fontPreferences.IsAllCaps = CbIsAllCaps.IsChecked.Value;
            if (fontPreferences is ParagraphFontPreferences paragraphPreferences)
            {
                paragraphPreferences.IsSmallCaps = CbIsSmallCaps.IsChecked.Value;
            }
        }

        /// <summary>
        /// Expects an underline option to be selected; inside RenderPreview any exception here just
        /// ends the preview update.
        /// </summary>
        private WdUnderline GetSelectedUnderliningStyleValue()
        {
            var option = (UnderliningOption)CbUnderliningType.SelectedItem;
            return option.Value;
        }

        /// <summary>
        /// Rebuilds the preview from scratch on each call. Any exception, such as no font selected,
        /// is swallowed, leaving whatever was already rebuilt in place.
        /// </summary>
        private void RenderPreview()
        {
            try
            {
                var runSample = new Run(SAMPLE_TEXT);

                // All caps and small caps are exclusive here: all caps changes the text and wins,
                // and small caps uses typography only when all caps is off.
                if (CbIsAllCaps.IsChecked == true) // Warning this will change text to all caps
                    runSample.Text = SAMPLE_TEXT_UPPERCASE;
                else if (CbIsSmallCaps.IsChecked == true)
                    runSample.Typography.Capitals = FontCapitals.AllSmallCaps;

                var paragraph = new System.Windows.Documents.Paragraph { TextAlignment = TextAlignment.Center };
                paragraph.Inlines.Add(SAMPLE_TEXT_PREFIX);
                paragraph.Inlines.Add(runSample);
                paragraph.Inlines.Add(SAMPLE_TEXT_SUFFIX);
                FdPreview.Blocks.Clear();
                FdPreview.Blocks.Add(paragraph);

                runSample.FontWeight = (CbIsBold.IsChecked == true) ? FontWeights.Bold : FontWeights.Normal;
                runSample.FontStyle = (CbIsItalic.IsChecked == true) ? FontStyles.Italic : FontStyles.Normal;
                if (CbFontSizes.SelectedValue is int sizeValue) // From Values
                {
                    // The "Undefined" entry previews at 12 points; a typed size goes through the
                    // text branch instead.
                    runSample.FontSize = FontPreferences.UndefinedSizeMacro == sizeValue  ? 12 : sizeValue;                    
                }
                else if (double.TryParse(CbFontSizes.Text, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var sizeParse))
                {
                    runSample.FontSize = sizeParse; // From direct input
                }
                runSample.FontFamily = new FontFamily(CbFonts.SelectedItem.ToString());

                runSample.AdaptFontProperties();
                runSample.Foreground = new SolidColorBrush(FontColor.SelectedColor ?? Colors.Black);

                // Dashed, dotted and thick styles add this custom black pen decoration, so the
                // line stays black whatever the font colour.
                var lineType = new TextDecoration { Pen = new Pen { Thickness = 1, Brush = Brushes.Black } };
                switch (GetSelectedUnderliningStyleValue())
                {
                    // Single, words, double and wavy all preview as the same plain underline; only
                    // the dash styles and thick differ visually.
                    case WdUnderline.wdUnderlineSingle:
                    case WdUnderline.wdUnderlineWords:
                        runSample.TextDecorations = TextDecorations.Underline;
                        break;
                    case WdUnderline.wdUnderlineDouble:
                        runSample.TextDecorations = TextDecorations.Underline;
                        break;
                    case WdUnderline.wdUnderlineDotted:
                        lineType.Pen.DashStyle = DashStyles.Dot;
                        runSample.TextDecorations.Add(lineType);
                        break;
                    case WdUnderline.wdUnderlineDash:
                        lineType.Pen.DashStyle = DashStyles.Dash;
                        runSample.TextDecorations.Add(lineType);
                        break;
                    case WdUnderline.wdUnderlineDotDash:
                        lineType.Pen.DashStyle = DashStyles.DashDot;
                        runSample.TextDecorations.Add(lineType);
                        break;
                    case WdUnderline.wdUnderlineDotDotDash:
                        lineType.Pen.DashStyle = DashStyles.DashDotDot;
                        runSample.TextDecorations.Add(lineType);
                        break;
                    case WdUnderline.wdUnderlineWavy:
                        runSample.TextDecorations = TextDecorations.Underline;
                        break;
                    case WdUnderline.wdUnderlineThick:
                        lineType.Pen.DashStyle = DashStyles.Solid;
                        lineType.Pen.Thickness = 2;
                        runSample.TextDecorations.Add(lineType);
                        break;
                    case WdUnderline.wdUnderlineNone:
                        break;
                }

                lineType.PenThicknessUnit = TextDecorationUnit.FontRecommended;
            }
            catch (Exception)
            {
            }
        }

        private void OnCbFontsSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            RenderPreview();
        }

        private void OnCbFontSizesSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            RenderPreview();
        }

        private void OnCbUnderliningTypeSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            RenderPreview();
        }

        private void OnCbIsBoldCheckedChanged(object sender, RoutedEventArgs e)
        {
            RenderPreview();
        }

        private void OnCbIsItalicCheckedChanged(object sender, RoutedEventArgs e)
        {
            RenderPreview();
        }

        /// <summary>
        /// Checking all caps unchecks small caps, which raises that box's own handler;
        /// RenderPreview then runs again here.
        /// </summary>
        private void OnCbIsAllCapsCheckedChanged(object sender, RoutedEventArgs e)
        {
            if ((bool)CbIsAllCaps.IsChecked)
            {
                if ((bool)CbIsSmallCaps.IsChecked)
                    CbIsSmallCaps.IsChecked = false;
            }

            RenderPreview();
        }

        /// <summary>
        /// Small caps unticks and disables "number inherits paragraph font". Unticking small caps
        /// restores that box from the stored ApplyToNumberStyle, which requires the active
        /// preferences to be ParagraphFontPreferences.
        /// </summary>
        private void OnCbIsSmallCapsCheckedChanged(object sender, RoutedEventArgs e)
        {
            if ((bool)CbIsSmallCaps.IsChecked)
            {
                if ((bool)CbIsAllCaps.IsChecked)
                    CbIsAllCaps.IsChecked = false;
                CbNumberInheritsParagraphFont.IsChecked = CbNumberInheritsParagraphFont.IsEnabled = false;
            }
            else
            {
                CbNumberInheritsParagraphFont.IsChecked = ((ParagraphFontPreferences)ActiveFontPreferences).ApplyToNumberStyle;
                CbNumberInheritsParagraphFont.IsEnabled = EnableParagraphFontSpecificOptions;
            }

            RenderPreview();
        }

        private void OnFontColorChanged(object sender, RoutedPropertyChangedEventArgs<System.Windows.Media.Color?> e)
        {
            RenderPreview();
        }

        private void OnOkButtonClick(object sender, RoutedEventArgs e)
        {
            
            // The all-levels path skips the active preferences themselves and writes only through
            // AllLevels.
            if (!CbApplyToAllLevels.IsChecked.GetValueOrDefault())
            {
                SyncFontPreferencesWithUi();
            }
            else
            {
                SyncAllLevelsFontPreferencesWithUi();
            }
            // Preferences are written before closing, and the callback runs last.
            Close();
            onOkAction?.Invoke();
        }

        /// <summary>
        /// Closing without syncing discards every edit, since changes live only in the controls
        /// until OK.
        /// </summary>
        private void OnCancelButtonClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Filters each typed chunk: digits with at most one point, and only digits once the box
        /// text already has a point. E.g. "12" accepts ".", then "12." rejects a second ".".
        /// Setting Handled blocks the input.
        /// </summary>
        private void CbFontSizes_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var cb = sender as System.Windows.Controls.ComboBox;
            if (cb != null && e != null)
            {
                var regex = new Regex(cb.Text.Contains('.') ? NATURAL_NO_REGEX : FLOAT_REGEX);
                e.Handled = !regex.IsMatch(e.Text);
            }
        }

        /// <summary>
        /// Allows an empty string, digits, one optional point and more digits.
        /// </summary>
        private const string FLOAT_REGEX = "^[0-9]*\\.?[0-9]*$";
        private const string NATURAL_NO_REGEX = "^[0-9]*$";
    }
}
