using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Office.Interop.Word;
using SoldeTo.Common;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.Models;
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

        /// <summary>
        /// Renumbers the addenda numbered after a paragraph (number control titled "... numbering")
        /// with the current number of that paragraph, found by the "Source" bookmark put at it when
        /// the addendum was inserted; a number in curly quotes keeps its quotes.
        /// </summary>
        public static void UpdateNumeberedAddenda()
        {
            Document document = ActiveDocument;
            foreach (ContentControl title in GetAddendaTitleControls(document))
            {
                ContentControl number = GetAddendaNumberControl(title);
                string name = GetAddendaBookmarkFromBookmarks(title.Range.Sections[1].Range.Bookmarks);
                if (number == null || !number.Title.EndsWith(" numbering") || name == null || !document.Bookmarks.Exists("Source" + name)) continue;
                string listString = document.Bookmarks["Source" + name].Range.Paragraphs[1].Range.ListFormat.ListString;
                if (string.IsNullOrEmpty(listString)) continue;
                string text = number.Range.Text;
                string renumbered = text.StartsWith("\u201C") ? "\u201C" + listString + "\u201D" : listString;
                if (renumbered != text) number.Range.Text = renumbered;
            }
        }

        /// <summary>
        /// A list level's indent or tab position kept within 0..max (Word takes no larger
        /// values; the numbering windows pass 22).
        /// </summary>
        public static float LimitMaxListLevelValues(float value, float max)
        {
            return Math.Max(0f, Math.Min(value, max));
        }

        /// <summary>The same cap for a value in points: 22 in is 1584 pt.</summary>
        public static float LimitMaxListLevelValues(float points) => LimitMaxListLevelValues(points, 1584f);

        /// <summary>
        /// Takes the given endings off the end of the text as long as one is there ("Arial Bold
        /// Italic" with " Bold" and " Italic" gives "Arial"); found lists those taken, in order.
        /// </summary>
        public static string TrimEndStrings(string text, List<string> endings, out List<string> found)
        {
            found = new List<string>();
            string ending;
            while ((ending = endings.FirstOrDefault(e => !string.IsNullOrEmpty(e) && text.EndsWith(e))) != null)
            {
                found.Add(ending);
                text = text.Substring(0, text.Length - ending.Length);
            }
            return text;
        }

        private static string NameOf(SelectedContact contact) => !string.IsNullOrWhiteSpace(contact?.FullName) ? contact.FullName : contact?.DispayName;

        /// <summary>
        /// The text of RTF data (as pasted into a pane): groups of destinations ({\*...}, font and
        /// colour tables) dropped, \par and \line as line breaks, \tab as a tab, \'hh and \uN as
        /// their characters.
        /// </summary>
        public static string StripRichTextFormat(string rtf)
        {
            if (string.IsNullOrEmpty(rtf) || !rtf.TrimStart().StartsWith("{\\rtf"))
            {
                return rtf;
            }
            var text = new StringBuilder();
            var skipDepths = new Stack<bool>();
            bool skipping = false;
            var token = new Regex(@"\\([a-z]+)(-?\d+)? ?|\\'([0-9a-f]{2})|\\([\\{}*])|([{}])|\r|\n|([^\\{}\r\n]+)", RegexOptions.IgnoreCase);
            foreach (Match m in token.Matches(rtf))
            {
                if (m.Groups[5].Success)
                {
                    if (m.Value == "{") { skipDepths.Push(skipping); }
                    else if (skipDepths.Count > 0) { skipping = skipDepths.Pop(); }
                    continue;
                }
                string word = m.Groups[1].Value;
                if (m.Groups[4].Value == "*" || word == "fonttbl" || word == "colortbl" || word == "stylesheet" || word == "info" || word == "pict")
                {
                    skipping = true;
                }
                if (skipping)
                {
                    continue;
                }
                if (word == "par" || word == "line") text.Append("\r\n");
                else if (word == "tab") text.Append('\t');
                else if (word == "u" && int.TryParse(m.Groups[2].Value, out int code)) text.Append((char)(code < 0 ? code + 65536 : code));
                else if (m.Groups[3].Success) text.Append(Encoding.Default.GetString(new[] { Convert.ToByte(m.Groups[3].Value, 16) }));
                else if (m.Groups[4].Success && m.Groups[4].Value != "*") text.Append(m.Groups[4].Value);
                else if (m.Groups[6].Success) text.Append(m.Groups[6].Value);
            }
            return text.ToString().TrimEnd('\r', '\n');
        }

        /// <summary>
        /// Makes the thread's short date pattern the user's own (sShortDate under the Windows
        /// regional settings), which the panes' date pickers show.
        /// </summary>
        public static void UpdateCurrentCultureShortDateFormat()
        {
            var shortDatePattern = Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Control Panel\International", "sShortDate", null) as string;
            if (string.IsNullOrWhiteSpace(shortDatePattern))
            {
                return;
            }
            var culture = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            culture.DateTimeFormat.ShortDatePattern = shortDatePattern;
            Thread.CurrentThread.CurrentCulture = culture;
        }

        /// <summary>
        /// True when the document has an author repeat block (an "LXARB" bookmark, not one of
        /// its copies), which repeats per author.
        /// </summary>
        public static bool DocumentHasAuthorRepeatBlock(Document document)
        {
            return document != null && document.Bookmarks.Cast<Bookmark>().Any(b => b.Name.StartsWith("LXARB") && !b.Name.StartsWith("LXARBC"));
        }

        /// <summary>
        /// True when the whole text matches the field's pattern (a regular expression from the
        /// FieldsRequiringValidation setting).
        /// </summary>
        public static bool ValidateField(string pattern, string text)
        {
            return Regex.IsMatch(text ?? "", "^(?:" + pattern + ")$");
        }

        /// <summary>
        /// Puts the author's default closing into the closing box, when the author has one.
        /// </summary>
        public static void SetDefaultClosing(AuthorDTO author, System.Windows.Controls.ComboBox comboBoxClosing)
        {
            if (author == null || author.Id <= 0)
            {
                return;
            }
            string closing = AdminPanelWebApi.GetAuthor(author.Id, Microsoft.Office.Core.MsoLanguageID.msoLanguageIDNone)?.DefaultClosing;
            if (!string.IsNullOrWhiteSpace(closing))
            {
                SetComboBoxValue(comboBoxClosing, closing);
            }
        }

        /// <summary>
        /// With no closing given in the pane or its answers, each closing control the insert found
        /// empty gets the prompt symbols, so the user sees where the closing goes.
        /// </summary>
        public static void AddPromptInClosing(object closingsFound, PaneDTO paneDTO, PaneDTO answers)
        {
            if (!string.IsNullOrWhiteSpace(paneDTO?.Closing) || !string.IsNullOrWhiteSpace(answers?.Closing) || !(closingsFound is IEnumerable<ContentControl> closings))
            {
                return;
            }
            foreach (ContentControl closing in closings.ToList())
            {
                if (string.IsNullOrWhiteSpace(closing.Range.Text))
                {
                    Range range = closing.Range;
                    range.Text = "";
                    Ribbon.AddPromptSymbols(range, PromptSymbol.GetPromptSymbols());
                }
            }
        }

        /// <summary>
        /// Pairs each recipient block (blocks are separated by a blank line) with the attention
        /// line of the picked contact it holds: the contact's company or address stands in the
        /// block and its name in an attention line. Blocks without one get null.
        /// </summary>
        public static List<KeyValuePair<string, string>> GetAttentionToRecipientCorrespondence(string recipients, string attention, List<SelectedContact> addedRecipients)
        {
            var attentionLines = (attention ?? "").Replace("\r\n", "\n").Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToList();
            var blocks = Regex.Split((recipients ?? "").Replace("\r\n", "\n"), "\n\\s*\n").Select(b => b.Trim('\n').Replace("\n", "\r\n")).Where(b => b.Trim().Length > 0).ToList();
            var result = new List<KeyValuePair<string, string>>();
            foreach (string block in blocks)
            {
                string line = null;
                foreach (SelectedContact contact in addedRecipients ?? new List<SelectedContact>())
                {
                    string address = BaseUtils.GetAuthorAddress(contact)?.Address1;
                    bool inBlock = !string.IsNullOrWhiteSpace(contact.CompanyName) && block.Contains(contact.CompanyName)
                        || !string.IsNullOrWhiteSpace(address) && block.Contains(address);
                    line = inBlock && !string.IsNullOrWhiteSpace(NameOf(contact)) ? attentionLines.FirstOrDefault(l => l.Contains(NameOf(contact))) : null;
                    if (line != null)
                    {
                        break;
                    }
                }
                result.Add(new KeyValuePair<string, string>(block, line));
            }
            return result;
        }

        /// <summary>
        /// Each recipient block with the picked contact it stands for (named in the block or in
        /// its attention line), or null for a block typed by hand.
        /// </summary>
        public static List<KeyValuePair<SelectedContact, string>> GetAddedRecipientsToRecipientsCorespondence(List<SelectedContact> addedRecipients, List<KeyValuePair<string, string>> blocksWithAttention)
        {
            return blocksWithAttention.Select(pair => new KeyValuePair<SelectedContact, string>(
                addedRecipients?.FirstOrDefault(c => !string.IsNullOrWhiteSpace(NameOf(c)) && (pair.Key.Contains(NameOf(c)) || (pair.Value ?? "").Contains(NameOf(c)))),
                pair.Key)).ToList();
        }

        /// <summary>
        /// Each line of a CC or BCC box with the picked contact it names, or null for a line
        /// typed by hand.
        /// </summary>
        public static List<KeyValuePair<SelectedContact, string>> GetAddedRecipientsToBCCOrCCCorespondence(List<SelectedContact> addedRecipients, string text)
        {
            return (text ?? "").Replace("\r\n", "\n").Split('\n').Where(l => l.Trim().Length > 0).Select(line => new KeyValuePair<SelectedContact, string>(
                addedRecipients?.FirstOrDefault(c => !string.IsNullOrWhiteSpace(NameOf(c)) && line.Contains(NameOf(c))), line)).ToList();
        }

        /// <summary>
        /// The CC/BCC line without the contact's e-mail (and the label or separator before it).
        /// </summary>
        public static string RemoveEmailFromCCOrBCCRecipient(string line, SelectedContact contact)
        {
            if (string.IsNullOrWhiteSpace(contact?.Email) || !line.Contains(contact.Email))
            {
                return line;
            }
            int at = line.IndexOf(contact.Email);
            string before = line.Substring(0, at);
            int comma = before.LastIndexOf(',');
            if (comma >= 0 && !before.Substring(comma).Contains(NameOf(contact) ?? "\0"))
            {
                before = before.Substring(0, comma);
            }
            return before.TrimEnd(' ', ',') + line.Substring(at + contact.Email.Length);
        }

        /// <summary>
        /// The CC/BCC line followed by the contact's e-mail after a comma (behind the e-mail label
        /// when there is one); unchanged when the contact has none or the line holds it.
        /// </summary>
        public static string AddEmailToCCOrBCCRecipient(string line, SelectedContact contact, string emailLabel)
        {
            if (string.IsNullOrWhiteSpace(contact?.Email) || line.Contains(contact.Email))
            {
                return line;
            }
            return line + ", " + (string.IsNullOrWhiteSpace(emailLabel) ? "" : emailLabel + " ") + contact.Email;
        }
    }
}
