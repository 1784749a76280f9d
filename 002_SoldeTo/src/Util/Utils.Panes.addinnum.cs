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

namespace SoldeTo.Util
{
    public static partial class Utils
    {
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

    public static partial class TaskPaneUtil
    {
        /// <summary>
        /// Takes the e-mail lines (with or without the e-mail label) out of the recipient blocks,
        /// with the blank line put before them.
        /// </summary>
        public static void TrimEmails(PaneDTO paneDTO)
        {
            if (paneDTO?.Recipients == null)
            {
                return;
            }
            string label = string.IsNullOrWhiteSpace(paneDTO.RecipientBlocksEmailLabel) ? null : paneDTO.RecipientBlocksEmailLabel.Replace(' ', '\xa0');
            var email = new Regex(@"[\v\r\n]+(?:[ \xa0]*[\v\r\n]+)?" + (label == null ? "" : "(?:" + Regex.Escape(label) + "[ \xa0])?") + @"[^\s@]+@[^\s@]+(?=$|\r|\n)");
            paneDTO.Recipients = email.Replace(paneDTO.Recipients, "");
        }
    }
}
