using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Word;
using SoldeTo.Common;
using SoldeTo.Common.Models;
using SoldeTo.Util;

namespace SoldeTo.Managers
{
    /// <summary>
    /// What the managers that insert contacts or matter entities as letter recipients share: the
    /// recipient blocks, the attention lines gathered on the way, and the paragraph and styles
    /// the inserted block needs.
    /// </summary>
    public abstract class InsertContactsEntitiesBaseManager
    {
        protected string attentionText = String.Empty;

        protected List<SelectedContact> AddedRecipients { get; set; } = new List<SelectedContact>();

        /// <summary>
        /// Adds one block a contact: name (job title beside or beneath it as asked), company and
        /// address. A contact flagged IsSelected is addressed in the attention line instead, when
        /// its block has a company or address; only contacts that gave a line are recorded.
        /// </summary>
        protected void CreateRecipientText(List<SelectedContact> selectedContacts, List<string> recipients, JobTitleVisibility jobTitleVisibility, bool companyNameVisibility)
        {
            foreach (var contact in selectedContacts)
            {
                string name = String.Join(" ", new[] { contact.Prefix, contact.FirstName, contact.LastName, contact.Suffix }.Where(x => !String.IsNullOrWhiteSpace(x)));
                bool hasJobTitle = !String.IsNullOrWhiteSpace(contact.JobTitle);
                var person = new List<string>();
                if (name.Length > 0)
                {
                    person.Add(jobTitleVisibility == JobTitleVisibility.SameRow && hasJobTitle ? name + ", " + contact.JobTitle : name);
                }
                if (jobTitleVisibility == JobTitleVisibility.NextRow && hasJobTitle)
                {
                    person.Add(contact.JobTitle);
                }

                var rest = new List<string>();
                if (companyNameVisibility && !String.IsNullOrWhiteSpace(contact.CompanyName))
                {
                    rest.Add(contact.CompanyName);
                }
                var address = contact.Addresses?.FirstOrDefault(a => a.IsDefault) ?? contact.Addresses?.FirstOrDefault();
                if (address != null)
                {
                    rest.AddRange(address.LinesFormat);
                }

                var lines = new List<string>();
                if (contact.IsSelected && rest.Count > 0)
                {
                    if (person.Count > 0)
                    {
                        attentionText += String.Join(", ", person) + "\n";
                    }
                }
                else
                {
                    lines.AddRange(person);
                }
                lines.AddRange(rest);

                if (lines.Count > 0)
                {
                    recipients.Add(String.Join(Constant.CRLF, lines));
                    AddedRecipients.Add(contact);
                }
            }
        }

        /// <summary>
        /// Puts the selection on an empty paragraph of its own, so the recipient block does not
        /// join the text around the cursor.
        /// </summary>
        protected void InsertNewParagraphIfNeeded()
        {
            Selection selection = ThisAddIn.Instance.Application.Selection;
            Range paragraph = selection.Range.Paragraphs[1].Range;
            if (paragraph.Text.Trim('\r', ' ', '\t').Length == 0)
            {
                return;
            }
            Range at = selection.Range;
            at.Collapse(WdCollapseDirection.wdCollapseStart);
            if (at.Start > paragraph.Start)
            {
                at.InsertParagraphAfter();
                at.Collapse(WdCollapseDirection.wdCollapseEnd);
            }
            at.InsertParagraphBefore();
            at.Collapse(WdCollapseDirection.wdCollapseStart);
            at.Select();
        }

        protected void CreateAttnLineStyleIfNotExists()
        {
            CreateStyleIfNotExists("AttnLine");
        }

        protected void CreateAddressStyleIfNotExists()
        {
            CreateStyleIfNotExists("Address");
        }

        /// <summary>
        /// The style as the settings define it, or else one on Normal with no space after, so the
        /// lines of a block stay together.
        /// </summary>
        private static void CreateStyleIfNotExists(string name)
        {
            if (SettingsManager.GetOrCreateDefaultStyle(name, WdStyleType.wdStyleTypeParagraph) == null)
            {
                Style style = ThisAddIn.Instance.Application.ActiveDocument.Styles.Add(name, WdStyleType.wdStyleTypeParagraph);
                object normal = WdBuiltinStyle.wdStyleNormal;
                style.set_BaseStyle(ref normal);
                style.ParagraphFormat.SpaceAfter = 0;
            }
        }
    }
}
