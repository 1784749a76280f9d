using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Word;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.General;
using SoldeTo.Common.Models;
using TextBox = System.Windows.Controls.TextBox;

namespace SoldeTo.Common
{
    /// <summary>
    /// A name read from a recipient line: its title (Mr., Dr., ...), first and last name.
    /// </summary>
    public class UserFullName
    {
        public string Title { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }

    public static partial class BaseUtils
    {
        private static readonly string[] NameTitles = { "Mr.", "Mr", "Mrs.", "Mrs", "Ms.", "Ms", "Miss", "Dr.", "Dr", "Prof.", "Me", "M.", "Mme", "Mlle" };

        private static string NameOf(SelectedContact contact) => !string.IsNullOrWhiteSpace(contact.FullName) ? contact.FullName : contact.DispayName;

        /// <summary>
        /// Keeps only the picked contacts whose name still stands in the recipients or the
        /// attention text.
        /// </summary>
        public static void RemoveRecipientsNotInTextBox(List<SelectedContact> recipients, string text, string attentionText)
        {
            recipients?.RemoveAll(x => string.IsNullOrWhiteSpace(NameOf(x)) || !((text ?? "") + "\n" + (attentionText ?? "")).Contains(NameOf(x)));
        }

        /// <summary>
        /// Takes the contacts removed in the picker out of the text boxes: the recipient blocks
        /// (separated by a blank line, for blocks) or lines naming them, their attention lines, and
        /// the list of picked contacts.
        /// </summary>
        public static void RemoveContactsFromTextBoxes(List<SelectedContact> removedContacts, TextBox recipients, TextBox attention = null, List<SelectedContact> addedRecipients = null, bool blocks = false)
        {
            foreach (SelectedContact contact in removedContacts ?? new List<SelectedContact>())
            {
                string name = NameOf(contact);
                if (string.IsNullOrWhiteSpace(name))
                {
                    continue;
                }
                string separator = blocks ? "\r\n\r\n" : "\r\n";
                string[] parts = Regex.Split(recipients.Text.Replace("\r\n", "\n").Replace("\r", "\n"), blocks ? "\n\\s*\n" : "\n");
                recipients.Text = string.Join(separator, parts.Where(p => !p.Contains(name)).Select(p => p.Replace("\n", "\r\n")));
                if (attention != null)
                {
                    attention.Text = string.Join("\r\n", attention.Text.Replace("\r\n", "\n").Split('\n').Where(l => !l.Contains(name)));
                }
                addedRecipients?.RemoveAll(x => NameOf(x) == name);
            }
        }

        /// <summary>
        /// The address a contact is written with: its default address, else its first.
        /// </summary>
        public static AuthorAddressDTO GetAuthorAddress(SelectedContact contact)
        {
            return contact?.Addresses?.FirstOrDefault(a => a.IsDefault) ?? contact?.Addresses?.FirstOrDefault();
        }

        /// <summary>
        /// The attention line of a contact: the name, the job title after a comma (same row) or on
        /// a line of its own (next row), and the department after a comma when asked for.
        /// </summary>
        public static string GetAttentionLine(SelectedContact contact, JobTitleVisibility jobTitleVisibility, bool withDepartment)
        {
            string line = NameOf(contact) ?? "";
            if (!string.IsNullOrWhiteSpace(contact.JobTitle) && jobTitleVisibility == JobTitleVisibility.SameRow)
            {
                line += ", " + contact.JobTitle;
            }
            if (withDepartment && !string.IsNullOrWhiteSpace(contact.Department))
            {
                line += ", " + contact.Department;
            }
            if (!string.IsNullOrWhiteSpace(contact.JobTitle) && jobTitleVisibility == JobTitleVisibility.NextRow)
            {
                line += "\v" + contact.JobTitle;
            }
            return line;
        }

        /// <summary>
        /// The attention line to add, or nothing when the attention text already holds it.
        /// </summary>
        public static string GetTextToAddToAttentionLine(string line, string attentionText)
        {
            string trimmed = line?.Trim();
            return string.IsNullOrEmpty(trimmed) || (attentionText ?? "").Contains(trimmed) ? "" : line;
        }

        /// <summary>
        /// The first non-empty row of recipient text whose rows are separated by "\v".
        /// </summary>
        public static string GetRecipientTextFirstRow(string text)
        {
            return (text ?? "").Split('\v').Select(r => r.Trim()).FirstOrDefault(r => r.Length > 0) ?? "";
        }

        /// <summary>
        /// Title, first and last name of a recipient row ("Dr. Anna Maria Smith": Dr., Anna,
        /// Smith); null for an empty row.
        /// </summary>
        public static UserFullName GetFirstRecipientFirstAndLastName(string row)
        {
            var words = (row ?? "").Split(new[] { ' ', '\t', '\u00a0' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            if (words.Count == 0)
            {
                return null;
            }
            var name = new UserFullName();
            if (words.Count > 1 && NameTitles.Contains(words[0], StringComparer.OrdinalIgnoreCase))
            {
                name.Title = words[0];
                words.RemoveAt(0);
            }
            name.FirstName = words[0];
            name.LastName = words.Count > 1 ? words[words.Count - 1] : null;
            return name;
        }

        /// <summary>
        /// Shows each "Separator" content control only when its line holds other text, so a
        /// separator between two empty fields does not print.
        /// </summary>
        public static void HideUnhideSeparatorFromDocument(Document document)
        {
            foreach (ContentControl separator in DocumentUtils.GetAllContentControls(document).Where(cc => cc.Title == "Separator").ToList())
            {
                string line = separator.Range.GetLineOfRange().Text ?? "";
                string rest = line.Replace(separator.Range.Text ?? "", "");
                separator.Range.Font.Hidden = string.IsNullOrWhiteSpace(rest) ? -1 : 0;
            }
        }
    }
}
