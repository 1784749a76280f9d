using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.Office.Interop.Word;
using SoldeTo.MultiLanguage;

namespace SoldeTo.Util
{
    /// <summary>
    /// Word helpers shared by the ribbon, panes and tools.
    /// </summary>
    public static partial class Utils
    {
        private const string PROMPT_STYLE_NAME = "Prompt";

        private static Document ActiveDocument => ThisAddIn.Instance.Application.ActiveDocument;

        public static string GetLocalizedStyleNameFromBuiltInStyle(WdBuiltinStyle builtinStyle)
        {
            return ActiveDocument.Styles[builtinStyle].NameLocal;
        }

        /// <summary>
        /// The firm's standard paragraph style ("StandardParaStyle" in Styles), else Word's Normal.
        /// </summary>
        public static string GetStandardStyleName()
        {
            string setting = SettingsManager.GetSetting("StandardParaStyle", "Styles");
            return string.IsNullOrWhiteSpace(setting) ? GetLocalizedStyleNameFromBuiltInStyle(WdBuiltinStyle.wdStyleNormal) : setting;
        }

        /// <summary>
        /// The style of GetStandardStyleName in the active document, else Word's Normal.
        /// </summary>
        public static Style GetStandardStyle()
        {
            return GetStyleByName(GetStandardStyleName()) ?? ActiveDocument.Styles[WdBuiltinStyle.wdStyleNormal];
        }

        /// <summary>
        /// The style with that local name in the document (the active one when null), or null.
        /// </summary>
        public static Style GetStyleByName(string name, Document document = null)
        {
            foreach (Style style in (document ?? ActiveDocument).Styles)
            {
                if (style.NameLocal == name) return style;
            }
            return null;
        }

        /// <summary>
        /// The character style prompts are written in, made when the document lacks it.
        /// </summary>
        public static Style GetOrCreatePromptStyle()
        {
            Style style = GetStyleByName(PROMPT_STYLE_NAME)
                ?? SettingsManager.GetOrCreateDefaultStyle(PROMPT_STYLE_NAME, WdStyleType.wdStyleTypeCharacter);
            if (style == null)
            {
                style = ActiveDocument.Styles.Add(PROMPT_STYLE_NAME, WdStyleType.wdStyleTypeCharacter);
                style.Font.Color = WdColor.wdColorBlue;
            }
            return style;
        }

        public static string GetDocumentVariable(Document document, string name)
        {
            foreach (Variable variable in document.Variables)
            {
                if (variable.Name == name) return variable.Value;
            }
            return null;
        }

        public static void SetDocumentVariable(Document document, string name, string value)
        {
            foreach (Variable variable in document.Variables)
            {
                if (variable.Name == name)
                {
                    variable.Value = value;
                    return;
                }
            }
            document.Variables.Add(name, value);
        }

        /// <summary>
        /// True when the section starts on the same page as the previous one (a continuous break),
        /// so it gets no headers of its own.
        /// </summary>
        public static bool IsSectionContinous(Section section, Document document)
        {
            return section.Index > 1 && section.PageSetup.SectionStart == WdSectionStart.wdSectionContinuous;
        }

        /// <summary>
        /// A section is kept free of letterhead when the document variable "SkipLetterhead{index}"
        /// says so.
        /// </summary>
        public static bool SkipLetterheadOnThisSection(Section section)
        {
            string value = GetDocumentVariable(section.Range.Document, "SkipLetterhead" + section.Index);
            return bool.TryParse(value, out bool skip) && skip;
        }

        public static void SectionSetLinkToPrevious(Section section)
        {
            foreach (HeaderFooter header in section.Headers) header.LinkToPrevious = true;
            foreach (HeaderFooter footer in section.Footers) footer.LinkToPrevious = true;
        }

        public static void CopySectionPageSetup(Section from, Section to)
        {
            to.PageSetup.TopMargin = from.PageSetup.TopMargin;
            to.PageSetup.BottomMargin = from.PageSetup.BottomMargin;
            to.PageSetup.LeftMargin = from.PageSetup.LeftMargin;
            to.PageSetup.RightMargin = from.PageSetup.RightMargin;
            to.PageSetup.HeaderDistance = from.PageSetup.HeaderDistance;
            to.PageSetup.FooterDistance = from.PageSetup.FooterDistance;
            to.PageSetup.DifferentFirstPageHeaderFooter = from.PageSetup.DifferentFirstPageHeaderFooter;
        }

        /// <summary>
        /// The date format of the active document's language ("DateFormat" in Letters), else the
        /// long date pattern of that language's culture.
        /// </summary>
        public static string GetDefaultDateFormat()
        {
            string format = SettingsManager.GetSetting("DateFormat", "Letters", null, MLanguageUtil.ActiveDocumentLanguage);
            return string.IsNullOrWhiteSpace(format)
                ? CultureInfo.CreateSpecificCulture(MLanguageUtil.GetResource(MLanguageResourceEnum.DateCultureID)).DateTimeFormat.LongDatePattern
                : format;
        }

        public static string RemoveDiacritics(string text)
        {
            return text.RemoveDiacritics();
        }

        /// <summary>
        /// Selects the entry showing (or standing for) the value: a string item, the key or value of
        /// a pair, a ComboBoxItem's content. An editable box without such entry takes the text.
        /// </summary>
        public static void SetComboBoxValue(System.Windows.Controls.ComboBox comboBox, string value)
        {
            if (comboBox == null || value == null) return;
            foreach (object item in comboBox.Items)
            {
                var candidates = new List<object> { item };
                foreach (string property in new[] { "Key", "Value", "Content", "Text" })
                {
                    var info = item?.GetType().GetProperty(property);
                    if (info != null) candidates.Add(info.GetValue(item));
                }
                if (candidates.Any(x => x != null && x.ToString() == value))
                {
                    comboBox.SelectedItem = item;
                    return;
                }
            }
            if (comboBox.IsEditable)
            {
                comboBox.Text = value;
            }
        }

        /// <summary>
        /// The firm's offices (addresses of type 1) as id and name, for office combo boxes.
        /// </summary>
        public static List<KeyValuePair<int, string>> GetLocationsForCombobox()
        {
            return AdminPanelWebApi.GetAddresses(1).Select(x => new KeyValuePair<int, string>(x.Id, x.Name)).ToList();
        }

        /// <summary>
        /// The enclosure wordings of the active document's language: setting "Enclosures"
        /// (Letters), a JSON list of {SingularValue, PluralValue}; null when not set.
        /// </summary>
        public static EnclosureSettings GetEnclosureList()
        {
            string setting = SettingsManager.GetSetting("Enclosures", "Letters", null, MLanguageUtil.ActiveDocumentLanguage);
            if (string.IsNullOrWhiteSpace(setting)) return null;
            var enclosures = Newtonsoft.Json.JsonConvert.DeserializeObject<List<SoldeTo.Common.Models.Enclosure>>(setting);
            return new EnclosureSettings
            {
                SingularValues = enclosures.Select(x => x.SingularValue).Where(x => !string.IsNullOrWhiteSpace(x)).ToList(),
                PluralValues = enclosures.Select(x => x.PluralValue).Where(x => !string.IsNullOrWhiteSpace(x)).ToList(),
            };
        }

        /// <summary>
        /// The smallest number in the list, or int.MaxValue for an empty list so such items sort
        /// last.
        /// </summary>
        public static int Min(IEnumerable<int> numbers)
        {
            return numbers == null || !numbers.Any() ? int.MaxValue : numbers.Min();
        }

        public static void ActivateApplication()
        {
            ThisAddIn.Instance.Application.Activate();
        }

        /// <summary>
        /// The innermost content control with the tag that holds the whole range, or null.
        /// </summary>
        public static ContentControl GetContainingCCWithTag(Document document, string tag, Range range)
        {
            ContentControl found = null;
            foreach (ContentControl cc in document.ContentControls)
            {
                if (cc.Tag == tag && cc.Range.Start <= range.Start && cc.Range.End >= range.End
                    && (found == null || cc.Range.Start >= found.Range.Start))
                {
                    found = cc;
                }
            }
            return found;
        }

        /// <summary>
        /// Quotes would end the TC field's text early: they become typographic ones (or, with
        /// removeQuotes false, are doubled as the field syntax wants).
        /// </summary>
        public static string ReplaceQuotesForTCField(string text, bool removeQuotes)
        {
            if (text == null) return null;
            if (!removeQuotes) return text.Replace("\"", "\"\"");
            var builder = new StringBuilder();
            bool open = true;
            foreach (char c in text)
            {
                if (c == '"')
                {
                    builder.Append(open ? '\u201C' : '\u201D');
                    open = !open;
                }
                else builder.Append(c);
            }
            return builder.ToString();
        }

        /// <summary>
        /// The text Word puts between a list number and the paragraph text.
        /// </summary>
        public static string ConvertTrailingCharacterToText(ListLevel listLevel)
        {
            switch (listLevel.TrailingCharacter)
            {
                case WdTrailingCharacter.wdTrailingTab: return "\t";
                case WdTrailingCharacter.wdTrailingSpace: return " ";
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Gives the numbers of list levels linked to the style the style's font name.
        /// </summary>
        public static void SetNumberingFontName(Style style, string fontName)
        {
            foreach (ListLevel level in LinkedListLevels(style)) level.Font.Name = fontName;
        }

        public static void SetNumberingFontSize(Style style, float size)
        {
            foreach (ListLevel level in LinkedListLevels(style)) level.Font.Size = size;
        }

        private static IEnumerable<ListLevel> LinkedListLevels(Style style)
        {
            foreach (ListTemplate template in ActiveDocument.ListTemplates)
            {
                foreach (ListLevel level in template.ListLevels)
                {
                    if (level.LinkedStyle == style.NameLocal) yield return level;
                }
            }
        }
    }
}
