using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Word;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.Models;

namespace SoldeTo.Common
{
    /// <summary>
    /// Helpers shared by the panes: content controls, recipients and document properties.
    /// </summary>
    public static partial class BaseUtils
    {
        public static void UpdateContentControl(this ContentControl cc, string content)
        {
            cc.Range.Text = content;
        }

        /// <summary>
        /// Keeps only the recipients whose display name is still in the typed text.
        /// </summary>
        public static void RemoveRecipientsNotInTextBox(List<SelectedContact> recipients, string text)
        {
            recipients.RemoveAll(x => string.IsNullOrWhiteSpace(x.DispayName) || text == null || !text.Contains(x.DispayName));
        }

        /// <summary>
        /// The line holding the range: from the break before it to the break after it, breaks not
        /// included.
        /// </summary>
        public static Range GetLineOfRange(this Range range)
        {
            var line = range.Duplicate;
            line.MoveStartUntil("\v\r\a\f", WdConstants.wdBackward);
            line.MoveEndUntil("\v\r\a\f", WdConstants.wdForward);
            return line;
        }

        /// <summary>
        /// The value of a custom document property as text, or null when it is not set.
        /// </summary>
        public static string ReadProperty(Document document, string name)
        {
            // Typed, not dynamic: the binder would load BaseUtils' WPF-typed members, which Mono cannot.
            foreach (Microsoft.Office.Core.DocumentProperty property in (Microsoft.Office.Core.DocumentProperties)(object)document.CustomDocumentProperties)
            {
                if (property.Name == name)
                {
                    return ((object)property.Value)?.ToString();
                }
            }
            return null;
        }

        public static bool DeliveryIsEmailType(string delivery)
        {
            var value = delivery?.ToLower() ?? "";
            return value.Contains("mail") || value.Contains("courriel");
        }

        /// <summary>
        /// The default entry of the type, else the first one.
        /// </summary>
        public static string GetContactFirstInformation(List<AContactInformationDTO> informations, string type)
        {
            var ofType = informations?.Where(x => x.Type == type).ToList() ?? new List<AContactInformationDTO>();
            return (ofType.FirstOrDefault(x => x.IsDefault) ?? ofType.FirstOrDefault())?.Details;
        }

        /// <summary>
        /// Paragraphs in the table get no space before or after.
        /// </summary>
        public static void AdjustTableParagraphSpacing(Table table)
        {
            table.Range.ParagraphFormat.SpaceBefore = 0;
            table.Range.ParagraphFormat.SpaceAfter = 0;
        }

        public static string EnsureTrailingSlash(string url)
        {
            return url == null || url.EndsWith("/") ? url : url + "/";
        }
    }
}
