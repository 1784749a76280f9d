using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Interface.Foundation.Common;
using Microsoft.Office.Interop.Word;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.General;
using SoldeTo.Common.Models;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses;
using ZalsaRen.InterAction.API.DotNet.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using Outlook = Microsoft.Office.Interop.Outlook;
using TextBox = System.Windows.Controls.TextBox;

namespace SoldeTo.Common
{
    /// <summary>
    /// Helpers shared by the panes: content controls, recipients, contacts from the mail client and
    /// InterAction, text and document properties.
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

        /// <summary>
        /// Passed by reference for Word's optional arguments left out.
        /// </summary>
        public static object InvokeMissing = System.Type.Missing;

        /// <summary>
        /// The names of the letter's recipients (those added in the pane, else the To list), for
        /// follow-up tasks and appointments.
        /// </summary>
        public static List<string> GetContactsNames(PaneDTO letterDTO)
        {
            var recipients = letterDTO?.AddedRecipients?.Count > 0 ? letterDTO.AddedRecipients : letterDTO?.Tos?.ToList();
            return (recipients ?? new List<Models.SelectedContact>())
                .Select(x => !string.IsNullOrWhiteSpace(x.FullName) ? x.FullName : string.Join(" ", new[] { x.FirstName, x.LastName }.Where(n => !string.IsNullOrWhiteSpace(n))))
                .Where(x => !string.IsNullOrWhiteSpace(x))
                .ToList();
        }

        /// <summary>
        /// The mail client's contacts of one kind of folder: the document author's mailbox
        /// (CurrentAuthor, opened by the author's address; the user's own without one), the user's
        /// own Contacts folder (Personal), those of the profile's other accounts (OtherAccounts) or
        /// of the shared mailboxes opened in it (Shared). A contact matches when its full name, or
        /// its company for a company search, holds the filter (any case); an empty filter matches
        /// all. Each row carries the entry and store ids that GetOutlookContactDetails takes.
        /// </summary>
        public static List<AuthorWithPathsDTO> GetOutlookContactsByType(ContactSourceType sourceType, string currentAuthorEmail, string currentAuthorFirstName,
            string currentAuthorLastName, string filter, bool companySearch, CancellationToken ct)
        {
            Outlook.NameSpace session = new Outlook.Application().Session;
            var folders = new List<Outlook.MAPIFolder>();
            switch (sourceType)
            {
                case ContactSourceType.CurrentAuthor:
                    folders.Add(string.IsNullOrWhiteSpace(currentAuthorEmail)
                        ? session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts)
                        : session.GetSharedDefaultFolder(session.CreateRecipient(currentAuthorEmail), Outlook.OlDefaultFolders.olFolderContacts));
                    break;
                case ContactSourceType.Personal:
                    folders.Add(session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts));
                    break;
                case ContactSourceType.OtherAccounts:
                case ContactSourceType.Shared:
                    foreach (Outlook.Store store in session.Stores)
                    {
                        if (store.StoreID != session.DefaultStore.StoreID && store.IsShared == (sourceType == ContactSourceType.Shared))
                        {
                            folders.Add(store.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts));
                        }
                    }
                    break;
            }

            var result = new List<AuthorWithPathsDTO>();
            foreach (Outlook.MAPIFolder folder in folders)
            {
                foreach (Outlook.ContactItem contact in folder.Items)
                {
                    ct.ThrowIfCancellationRequested();
                    string searched = companySearch ? contact.CompanyName : contact.FullName;
                    if (string.IsNullOrWhiteSpace(filter) || (searched ?? "").IndexOf(filter.Trim(), StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        result.Add(new AuthorWithPathsDTO
                        {
                            EntryId = contact.EntryID,
                            StoreId = folder.StoreID,
                            FullName = contact.FullName,
                            CompanyName = contact.CompanyName,
                            JobTitle = contact.JobTitle
                        });
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The details of a mail-client contact: names, department, company, phone, fax and
        /// e-mail, and its business address (the home one when it has no business address), the
        /// other one being its alternate address. Null when the contact is not found.
        /// </summary>
        public static AuthorWithPathsDTO GetOutlookContactDetails(string entryId, string storeId)
        {
            Outlook.ContactItem contact;
            try
            {
                contact = new Outlook.Application().Session.GetItemFromID(entryId, storeId) as Outlook.ContactItem;
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                Logger.LogException(e);
                return null;
            }
            if (contact == null)
            {
                return null;
            }

            var informations = new List<AContactInformationDTO>();
            foreach (var information in new[] { ("Phone", contact.BusinessTelephoneNumber), ("Fax", contact.BusinessFaxNumber), ("Email", contact.Email1Address) })
            {
                if (!string.IsNullOrWhiteSpace(information.Item2))
                {
                    informations.Add(new AContactInformationDTO { Type = information.Item1, Details = information.Item2, IsDefault = true });
                }
            }
            var business = new AuthorAddressDTO { Address1 = contact.BusinessAddressStreet, City = contact.BusinessAddressCity, Province = contact.BusinessAddressState, PostalCode = contact.BusinessAddressPostalCode, Country = contact.BusinessAddressCountry };
            var home = new AuthorAddressDTO { Address1 = contact.HomeAddressStreet, City = contact.HomeAddressCity, Province = contact.HomeAddressState, PostalCode = contact.HomeAddressPostalCode, Country = contact.HomeAddressCountry };
            bool useHome = string.IsNullOrWhiteSpace(business.Address1) && string.IsNullOrWhiteSpace(business.City)
                && (!string.IsNullOrWhiteSpace(home.Address1) || !string.IsNullOrWhiteSpace(home.City));

            return new AuthorWithPathsDTO
            {
                EntryId = contact.EntryID,
                StoreId = contact.Parent?.StoreID,
                Prefix = contact.Title,
                FirstName = contact.FirstName,
                LastName = contact.LastName,
                Suffix = contact.Suffix,
                FullName = contact.FullName,
                JobTitle = contact.JobTitle,
                Department = contact.Department,
                CompanyName = contact.CompanyName,
                Companies = string.IsNullOrWhiteSpace(contact.CompanyName) ? new List<ACompanyDTO>() : new List<ACompanyDTO> { new ACompanyDTO { Name = contact.CompanyName } },
                ContactInformations = informations,
                Addresses = new List<AuthorAddressDTO> { useHome ? home : business },
                AlternateAddresses = new List<AuthorAddressDTO> { useHome ? business : home }
            };
        }

        /// <summary>
        /// A session with the InterAction server at the ContactUrl setting, signed in as the
        /// Windows user; null when no server is set.
        /// </summary>
        private static Connection ConnectToInterAction()
        {
            if (string.IsNullOrWhiteSpace(ConfigSettings.ContactUrl))
            {
                return null;
            }
            var connection = new Connection("SoldeTo", ConfigSettings.ContactUrl);
            connection.Authenticate();
            return connection;
        }

        /// <summary>
        /// The firm's InterAction contacts (companies only for a company search) whose names match
        /// the search terms; empty when no server is set.
        /// </summary>
        public static List<AuthorWithPathsDTO> GetInterActionContactsByType(string filter, bool companySearch, CancellationToken ct)
        {
            ct.ThrowIfCancellationRequested();
            Connection connection = ConnectToInterAction();
            if (connection == null)
            {
                return new List<AuthorWithPathsDTO>();
            }
            try
            {
                var found = connection.Contacts.FindContactsBySearchTerms(filter, UserFirmScopeIndicator.Firm,
                    companySearch ? ContactEntityTypeIndicator.Company : (ContactEntityTypeIndicator?)null, new ContactReturnOptions(), new PageContext(PagingMode.StandardPaging));
                ct.ThrowIfCancellationRequested();
                return (found?.MatchedContacts ?? new List<MatchedContact>()).Select(m => m.Contact).Where(c => c != null).Select(c => new AuthorWithPathsDTO
                {
                    EntryId = c.Id.ToString(),
                    FullName = c.DisplayName,
                    CompanyName = (c as Person)?.AssociatedCompany?.DisplayName ?? (c.IsCompany ? c.DisplayName : null),
                    JobTitle = (c as Person)?.JobTitle
                }).ToList();
            }
            finally
            {
                connection.CloseSession();
            }
        }

        /// <summary>
        /// The details of a firm contact: names, department, company, its phones, faxes and e-mail
        /// addresses, its first address and the others as alternates. Null when no server is set.
        /// </summary>
        public static AuthorWithPathsDTO GetInteractionContactDetails(string entryId)
        {
            Connection connection = ConnectToInterAction();
            if (connection == null)
            {
                return null;
            }
            try
            {
                Contact contact = connection.Contacts.GetFirmContact(DomainId.Parse(entryId));
                if (contact == null)
                {
                    return null;
                }
                var person = contact as Person;
                var informations = new List<AContactInformationDTO>();
                foreach (Phone phone in contact.Phones ?? Enumerable.Empty<Phone>())
                {
                    bool fax = phone.PhoneType?.Id == InterActionConstants.PhoneTypeId.Fax;
                    informations.Add(new AContactInformationDTO { Type = fax ? "Fax" : "Phone", Details = phone.PhoneNumber });
                }
                foreach (ElectronicAddress address in contact.ElectronicAddresses ?? Enumerable.Empty<ElectronicAddress>())
                {
                    if (address.ElectronicAddressType?.Id == InterActionConstants.ElectronicAddressTypeId.Email)
                    {
                        informations.Add(new AContactInformationDTO { Type = "Email", Details = address.AddressText });
                    }
                }
                var addresses = (contact.Addresses ?? Enumerable.Empty<Address>()).Select(a => new AuthorAddressDTO
                {
                    Address1 = a.Street, City = a.City, Province = a.State, PostalCode = a.PostalCode, Country = a.CountryName
                }).ToList();
                string company = person?.AssociatedCompany?.DisplayName ?? (contact.IsCompany ? contact.DisplayName : null);
                return new AuthorWithPathsDTO
                {
                    EntryId = entryId,
                    FullName = contact.DisplayName,
                    Prefix = person?.Title,
                    FirstName = person?.FirstName,
                    LastName = person?.LastName,
                    Suffix = person?.Suffix,
                    JobTitle = person?.JobTitle,
                    Department = person?.Department,
                    CompanyName = company,
                    Companies = company == null ? new List<ACompanyDTO>() : new List<ACompanyDTO> { new ACompanyDTO { Name = company } },
                    ContactInformations = informations,
                    Addresses = addresses.Take(1).ToList(),
                    AlternateAddresses = addresses.Skip(1).ToList()
                };
            }
            finally
            {
                connection.CloseSession();
            }
        }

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
        /// The office a company is placed at: the id of its default address, else of its first;
        /// -1 when it has none.
        /// </summary>
        public static int GetCompanyOfficeId(ACompanyWithPathsDTO company)
        {
            return (company.Addresses.FirstOrDefault(a => a.IsDefault) ?? company.Addresses.FirstOrDefault())?.Id ?? -1;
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

        /// <summary>
        /// The text without control characters (tabs and line breaks stay), as files and list
        /// number formats take it.
        /// </summary>
        public static string RemoveUnicodeControlCharacters(string text)
        {
            return text == null ? null : new string(text.Where(c => !char.IsControl(c) || c == '\t' || c == '\r' || c == '\n').ToArray());
        }
    }
}
