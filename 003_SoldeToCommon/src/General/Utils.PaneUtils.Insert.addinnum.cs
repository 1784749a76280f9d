using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.Office.Interop.Word;
using SoldeTo.Common.DTOs;

namespace SoldeTo.Common.General
{
    public static partial class PaneUtils
    {
        /// <summary>
        /// The value a template pane writes into the content control of the title; null for a
        /// control the pane does not fill.
        /// </summary>
        private static string PaneValueOf(string title, PaneDTO paneDTO)
        {
            switch (title)
            {
                case "Our File Number Tag": case "File No. Tag": case "File Number Tag": return paneDTO.FileNumberTagSetting;
                case "Our File Number": case "File Number": return paneDTO.FileNumber;
                case "Their File Number": case "Client File Number": return paneDTO.ClientFileNumber;
                case "No. of Pages": return paneDTO.NoOfPages;
                case "Delivery": return paneDTO.DeliveryAllCaps ? paneDTO.Delivery?.ToUpper() : paneDTO.Delivery;
                case "Handling": return paneDTO.HandlingAllCaps ? paneDTO.Handling?.ToUpper() : paneDTO.Handling;
                case "Salutation": return paneDTO.Salutation;
                case "Re Line": return paneDTO.ReLine;
                case "Closing": return paneDTO.Closing;
                case "Courtesy Copy": return paneDTO.CC;
                case "Blind Copy": return paneDTO.BCC;
                case "Office Location": return paneDTO.OfficeLocation;
                case "Attention": return paneDTO.Attention;
                case "Enclosure": return paneDTO.Enclosures;
                case "To (Fax Number)": return paneDTO.FaxNumber;
                case "To (Phone Number)": return paneDTO.PhoneNumber;
                case "To (Company)": return paneDTO.Firm;
                case "Author's Initials": case "Initials": return paneDTO.Initials;
                case "Author": case "Author Name": return paneDTO.Author?.FullName;
                case "Date":
                    if (paneDTO.Date == default(DateTime)) return null;
                    CultureInfo culture = string.IsNullOrWhiteSpace(paneDTO.CultureId) ? CultureInfo.CurrentCulture : CultureInfo.CreateSpecificCulture(paneDTO.CultureId);
                    return paneDTO.Date.ToString(string.IsNullOrWhiteSpace(paneDTO.DateFormat) ? culture.DateTimeFormat.LongDatePattern : paneDTO.DateFormat, culture);
                default: return null;
            }
        }

        /// <summary>
        /// Fills a template from its pane (only the controls in UsedContentControls while that is
        /// set): each LX-TEMPLATE control by its title (a field left
        /// empty takes its line out where the firm hides empty fields), the recipients into the
        /// recipient blocks (letters lay several recipients out as the pane settings say), and
        /// keeps the closing controls found in ClosingsFound. A closing left empty in the pane
        /// takes the one of the data-fill answers.
        /// </summary>
        public static void InsertGeneralTemplateDTO(Document document, PaneDTO paneDTO, TemplateType? templateType, PaneSettings paneSettings,
            string[] attentions = null, PaneDTO answers = null, bool locationChanged = false)
        {
            if (paneDTO == null)
            {
                return;
            }
            if (string.IsNullOrWhiteSpace(paneDTO.Closing))
            {
                paneDTO.Closing = answers?.Closing;
            }
            var controls = DocumentUtils.GetAllContentControls(document, "LX-TEMPLATE")?.Where(x => x.Tag == "LX-TEMPLATE" && (UsedContentControls == null || UsedContentControls.Contains(x))).ToList() ?? new List<ContentControl>();
            ClosingsFound = controls.Where(x => x.Title == "Closing").ToList();
            foreach (ContentControl cc in controls)
            {
                if (cc.Title == "Recipient(s)" || cc.Title == "Address(es)" || cc.Title == "To")
                {
                    if (templateType == TemplateType.Letter && paneSettings != null)
                    {
                        InsertLetterRecipients(document, paneDTO, paneSettings, controls.Any(x => x.Title == "Attention"), attentions ?? new string[0], cc);
                    }
                    else
                    {
                        BaseUtils.UpdateContentControl(cc, (paneDTO.Recipients ?? "").Replace("\r\n", "\r").SpaceIfEmpty());
                    }
                    continue;
                }
                string value = PaneValueOf(cc.Title, paneDTO);
                if (value == null && cc.Title != "Closing")
                {
                    continue;
                }
                if (FillAndHideGeneralContentControlTitles.Contains(cc.Title))
                {
                    FillAndHide(cc, value);
                }
                else
                {
                    BaseUtils.UpdateContentControl(cc, value.SpaceIfEmpty());
                }
            }
        }

        /// <summary>
        /// Fills a labels template: one recipient (blocks separated by a blank line, or the first
        /// one on every label) per "Recipient" (the designer's title), "Address(es)" or
        /// "Recipient(s)" control from the starting label,
        /// each repeated the number of copies; labels before the start and after the last stay
        /// empty. The labels page is copied as often as the labels need.
        /// </summary>
        public static void InsertLabelTemplateDTO(Document document, PaneDTO paneDTO, bool documentChanged)
        {
            var recipients = System.Text.RegularExpressions.Regex.Split((paneDTO.Recipients ?? "").Replace("\r\n", "\n"), "\n\\s*\n")
                .Select(r => r.Trim('\n').Replace("\n", "\r")).Where(r => r.Trim().Length > 0).ToList();
            var labels = new List<string>();
            foreach (string recipient in recipients)
            {
                labels.AddRange(Enumerable.Repeat(recipient, Math.Max(1, paneDTO.LabelCopies ?? 1)));
            }
            int start = Math.Max(1, paneDTO.StartAtLabelNumber);
            Func<List<ContentControl>> labelControls = () => DocumentUtils.GetAllContentControls(document, "LX-TEMPLATE")
                .Where(x => x.Title == "Address(es)" || x.Title == "Recipient(s)" || x.Title == "Recipient").ToList();
            int perPage = labelControls().Count;
            if (perPage == 0)
            {
                return;
            }
            DeleteExtraLabelsPages(document);
            int needed = paneDTO.UseFirstRecipient ? perPage : start - 1 + labels.Count;
            CopyLabelsPage(document, Math.Max(1, (needed + perPage - 1) / perPage));
            var controls = labelControls();
            for (int i = 0; i < controls.Count; i++)
            {
                string text = paneDTO.UseFirstRecipient ? recipients.FirstOrDefault()
                    : i + 1 >= start && i + 1 - start < labels.Count ? labels[i + 1 - start] : null;
                BaseUtils.UpdateContentControl(controls[i], text.SpaceIfEmpty());
            }
        }
    }
}
