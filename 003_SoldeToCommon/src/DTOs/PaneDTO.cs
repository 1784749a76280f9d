/*
 * Carries one pane's worth of document settings: authors, assistant, recipient lists, dates,
 * office, closing and label options, and formatting flags. The constructor seeds defaults (current
 * time, empty recipient lists, label start 1, assistant block on). Merge overlays a second
 * instance onto this one field by field. Most fields keep the current value unless the incoming
 * one is non-blank, non-null, non-empty or positive, but a few booleans and strings always
 * overwrite. Type, AuthorIds, AssistantId, OriginalOfficeLocationId, IncludeAuthorFax, Country and
 * LabelCopies are left untouched by Merge.
 */
using SoldeTo.Common.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeTo.Common.DTOs
{
    public class PaneDTO
    {
        /// <summary>
        /// Backing value for Author, returned only when Authors is null or has no entries.
        /// </summary>
        private AuthorWithPathsDTO author;

        public TemplateType Type { get; set; }

        /// <summary>
        /// The getter prefers the first Authors entry, so a value assigned here stays hidden while
        /// Authors holds anything. Example: Authors = [A, B] and author = C gives A, while Authors
        /// empty gives C.
        /// </summary>
        public AuthorWithPathsDTO Author { get => Authors?.FirstOrDefault() ?? author; set => author = value; }

        public List<AuthorWithPathsDTO> Authors { get; set; }
        public AuthorWithPathsDTO Assistant { get; set; }

        public List<int> AuthorIds { get; set; }

        public int AssistantId { get; set; }

        public SelectedContact[] Tos { get; set; }

        public DateTime Date { get; set; }

        public string Recipients { get; set; }

        public string Initials { get; set; }

        public string FaxNumber { get; set; }

        public string PhoneNumber { get; set; }

        public string Salutation { get; set; }

        public string CC { get; set; }
		
        public string BCC { get; set; }

        public string FileNumber { get; set; }

        public string ClientFileNumber { get; set; }

        public string Delivery { get; set; }

        public string Handling { get; set; }

        public string Attention { get; set; }

        public string OfficeLocation { get; set; }

        public int? OfficeLocationId { get; set; }

        public int? OriginalOfficeLocationId { get; set; }

        public string ReLine { get; set; }

        public string Closing { get; set; }

        public string Enclosures { get; set; }

        public int Number { get; set; }

        public bool IncludeFirmName { get; set; }

        public bool IncludePer { get; set; }

        public string NoOfPages { get; set; }

        public int StartAtLabelNumber { get; set; }

        public bool UseFirstRecipient { get; set; }

        public string IncludeContactInformationDeliverySetting { get; set; }

        public List<SelectedContact> AddedRecipients { get; set; }

        public string FileNumberTagSetting { get; set; }

        public bool HandlingAllCaps { get; set; }

        public bool DeliveryAllCaps { get; set; }

        /// <summary>
        /// Defaults to true, and Merge never copies it, so the receiver keeps its own setting.
        /// </summary>
        public bool IncludeAuthorFax { get; set; } = true;

        public string Firm { get; set; }

        public string City { get; set; }

        public string Email { get; set; }

        public string Country { get; set; }

        public int? CompanyId { get; set; }

        public string ClosingPerText { get; set; }

        public string ClosingEndChar { get; set; }

        public string DateFormat { get; set; }

        public string CultureId { get; set; }

        public DateTime? DiaryDate { get; set; }

        public string AttentionTranslation { get; set; }

        public string LawSocietyNumberLabel { get; set; }

        public InformOptions InformOptions { get; set; }

        /// <summary>
        /// Nullable so Merge can tell "not supplied" (null) apart from an explicit false.
        /// </summary>
        public bool? IncludeAssistantBlock { get; set; }
        public string OrdinalFirstDayOfMonth { get; set; }

        public List<SelectedContact> AddedCCRecipients { get; set; }

        public List<SelectedContact> AddedBCCRecipients { get; set; }

        public bool IsIncludeJobTitleChecked { get; set; }
        public string IncludeEmailInRecipientBlock { get; set; }
        public string RecipientBlocksEmailLabel { get; set; }

        public int? LabelCopies { get; set; }

        public bool AnswersFound { get; set; }

        /// <summary>
        /// Recipient lists start empty rather than null so callers can add to them directly, and
        /// Date is the local time at construction.
        /// </summary>
        public PaneDTO()
        {
            this.Date = DateTime.Now;
            this.AddedRecipients = new List<SelectedContact>();
            this.StartAtLabelNumber = 1;
            this.IncludeAssistantBlock = true;
            this.AddedCCRecipients = new List<SelectedContact>();
            this.AddedBCCRecipients = new List<SelectedContact>();
        }

        /// <summary>
        /// Mutates and returns this for chaining, and a null argument returns it unchanged. Lists
        /// and arrays are taken by reference, so after a merge both objects share them.
        /// </summary>
        public PaneDTO Merge(PaneDTO toAdd)
        {
            if (toAdd != null)
            {
                // Reads toAdd's getter, which itself prefers toAdd.Authors. The result lands in
                // the backing field, so what Author later returns depends on Authors after the
                // next line. Example: this.Authors = [A], toAdd.Authors null and toAdd's field B
                // makes the field B, but Author still reads A.
                Author = toAdd.Author ?? Author;
                Authors = toAdd.Authors?.Count > 0 ? toAdd.Authors : Authors;
                Assistant = toAdd.Assistant ?? Assistant;
                // An empty incoming array counts as absent and keeps the existing recipients.
                Tos = toAdd.Tos?.Length > 0 ? toAdd.Tos : Tos;
                // Copied unconditionally, and a freshly built toAdd carries its own construction
                // time, so that time replaces any earlier date.
                Date = toAdd.Date;
                // Attention is updated only alongside a non-blank Recipients, so an incoming
                // Attention without Recipients is dropped.
                if (!String.IsNullOrWhiteSpace(toAdd.Recipients))
                {
                    Attention = String.IsNullOrWhiteSpace(toAdd.Attention) ? Attention : toAdd.Attention;
                    Recipients = toAdd.Recipients;
                }
                Initials = String.IsNullOrWhiteSpace(toAdd.Initials) ? Initials : toAdd.Initials;
                FaxNumber = String.IsNullOrWhiteSpace(toAdd.FaxNumber) ? FaxNumber : toAdd.FaxNumber;
                PhoneNumber = String.IsNullOrWhiteSpace(toAdd.PhoneNumber) ? PhoneNumber : toAdd.PhoneNumber;
                Salutation = String.IsNullOrWhiteSpace(toAdd.Salutation) ? Salutation : toAdd.Salutation;
                CC = String.IsNullOrWhiteSpace(toAdd.CC) ? CC : toAdd.CC;
                BCC = String.IsNullOrWhiteSpace(toAdd.BCC) ? BCC : toAdd.BCC;
                FileNumber = String.IsNullOrWhiteSpace(toAdd.FileNumber) ? FileNumber : toAdd.FileNumber;
                ClientFileNumber = String.IsNullOrWhiteSpace(toAdd.ClientFileNumber) ? ClientFileNumber : toAdd.ClientFileNumber;
                Delivery = String.IsNullOrWhiteSpace(toAdd.Delivery) ? Delivery : toAdd.Delivery;
                Handling = String.IsNullOrWhiteSpace(toAdd.Handling) ? Handling : toAdd.Handling;
                OfficeLocation = String.IsNullOrWhiteSpace(toAdd.OfficeLocation) ? OfficeLocation : toAdd.OfficeLocation;
                OfficeLocationId = toAdd.OfficeLocationId ?? OfficeLocationId;
                ReLine = String.IsNullOrWhiteSpace(toAdd.ReLine) ? ReLine : toAdd.ReLine;
                Closing = String.IsNullOrWhiteSpace(toAdd.Closing) ? Closing : toAdd.Closing;
                Enclosures = String.IsNullOrWhiteSpace(toAdd.Enclosures) ? Enclosures : toAdd.Enclosures;
                // Zero or negative incoming values keep the current Number.
                Number = toAdd.Number > 0 ? toAdd.Number : Number;
                IncludeContactInformationDeliverySetting = String.IsNullOrWhiteSpace(toAdd.IncludeContactInformationDeliverySetting) ? IncludeContactInformationDeliverySetting : toAdd.IncludeContactInformationDeliverySetting;
                FileNumberTagSetting = String.IsNullOrWhiteSpace(toAdd.FileNumberTagSetting) ? FileNumberTagSetting : toAdd.FileNumberTagSetting;
                Firm = String.IsNullOrWhiteSpace(toAdd.Firm) ? Firm : toAdd.Firm;
                City = String.IsNullOrWhiteSpace(toAdd.City) ? City : toAdd.City;
                Email = String.IsNullOrWhiteSpace(toAdd.Email) ? Email : toAdd.Email;
                ClosingPerText = String.IsNullOrWhiteSpace(toAdd.ClosingPerText) ? ClosingPerText : toAdd.ClosingPerText;
                ClosingEndChar = String.IsNullOrWhiteSpace(toAdd.ClosingEndChar) ? ClosingEndChar : toAdd.ClosingEndChar;
                // Plain booleans always overwrite, so a false from toAdd clears a true here.
                IncludeFirmName = toAdd.IncludeFirmName;
                IncludePer = toAdd.IncludePer;
                NoOfPages = String.IsNullOrWhiteSpace(toAdd.NoOfPages) ? NoOfPages : toAdd.NoOfPages;
                // Always copied, so a toAdd that never set it resets this to the constructor's 1.
                StartAtLabelNumber = toAdd.StartAtLabelNumber;
                UseFirstRecipient = toAdd.UseFirstRecipient;
                // Only a non-empty incoming list replaces the current one, and an empty one leaves
                // it as is.
                AddedRecipients = toAdd.AddedRecipients?.Count > 0 ? toAdd.AddedRecipients : AddedRecipients;
                HandlingAllCaps = toAdd.HandlingAllCaps;
                DeliveryAllCaps = toAdd.DeliveryAllCaps;
                DateFormat = String.IsNullOrWhiteSpace(toAdd.DateFormat) ? DateFormat : toAdd.DateFormat;
                CultureId = String.IsNullOrWhiteSpace(toAdd.CultureId) ? CultureId : toAdd.CultureId;
                AttentionTranslation = String.IsNullOrWhiteSpace(toAdd.AttentionTranslation) ? AttentionTranslation : toAdd.AttentionTranslation;
                LawSocietyNumberLabel = String.IsNullOrWhiteSpace(toAdd.LawSocietyNumberLabel) ? LawSocietyNumberLabel : toAdd.LawSocietyNumberLabel;
                OrdinalFirstDayOfMonth = String.IsNullOrWhiteSpace(toAdd.OrdinalFirstDayOfMonth) ? OrdinalFirstDayOfMonth : toAdd.OrdinalFirstDayOfMonth;
                // For nullable values, only null means "keep the existing value".
                CompanyId = toAdd.CompanyId ?? CompanyId;
                DiaryDate = toAdd.DiaryDate ?? DiaryDate;
                // A freshly constructed toAdd holds true here, so only an explicit null from toAdd
                // preserves the current setting.
                IncludeAssistantBlock = toAdd.IncludeAssistantBlock ?? IncludeAssistantBlock;
                InformOptions = toAdd.InformOptions ?? InformOptions;
                IsIncludeJobTitleChecked = toAdd.IsIncludeJobTitleChecked;
                AddedCCRecipients = toAdd.AddedCCRecipients?.Count > 0 ? toAdd.AddedCCRecipients : AddedCCRecipients;
                AddedBCCRecipients = toAdd.AddedBCCRecipients?.Count > 0 ? toAdd.AddedBCCRecipients : AddedBCCRecipients;
                // Unlike the other strings, these two are copied even when null or blank, which
                // can clear existing values.
                IncludeEmailInRecipientBlock = toAdd.IncludeEmailInRecipientBlock;
                RecipientBlocksEmailLabel = toAdd.RecipientBlocksEmailLabel;
                // Always overwritten with the incoming flag, whether true or false.
                AnswersFound = toAdd.AnswersFound;
            }
            return this;
        }
    }
}
