using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using SoldeTo.Common.DTOs;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace SoldeTo.Common
{
    public static partial class BaseUtils
    {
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
    }
}
