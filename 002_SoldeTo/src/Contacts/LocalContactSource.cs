/*
 * Serves contacts already known to the admin panel: it offers no search, queues picked contacts
 * keyed by their Id, and refreshes a queued entry from the admin panel's author record.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;

using Microsoft.Office.Core;

using SoldeTo.Common;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.Models;


namespace SoldeTo.Contacts
{
    public class LocalContactSource : IContactSource
    {
        public void AddSelected(IList selectedItems, ObservableCollection<SelectedContact> selectedContactsView, bool useAlternateAddress = false)
        {
            foreach (LocalContact contact in selectedItems)
            {
                // Duplicates are judged by Id alone, so two contacts with the same name are both
                // queued when their ids differ.
                if (selectedContactsView.Where(x => x.Id == contact.Id).FirstOrDefault() == null)
                {
                    // Unlike the other sources, no Source, EntryId or UseAlternateAddress is set;
                    // the Id copied here is what UpdateContact looks up.
                    var newSelectedContact = new SelectedContact
                    {
                        Id = contact.Id,
                        CompanyName = contact.CompanyName,
                        FullName = contact.FullName,
                        FirstName = contact.FirstName,
                        LastName = contact.LastName,
                        JobTitle = contact.JobTitle,
                    };
                    selectedContactsView.Add(newSelectedContact);
                }
            }

        }

        public List<AuthorWithPathsDTO> GetContacts(string filter, CancellationToken ct, ContactSourceType? sourceType = null, int? authorId = null, bool companySearch = false)
        {
            // This source has no search, so GetContacts returns null rather than an empty list.
            return null;
        }

        /// <summary>
        /// The contact is left unchanged when the author lookup returns nothing, and no alternate
        /// addresses are ever offered: the returned list is always empty.
        /// </summary>
        public List<AuthorAddressDTO> UpdateContact(SelectedContact selectedContact)
        {
            // The author record is fetched by the Id set in AddSelected, passing msoLanguageIDNone
            // as the language.
            var authorWithPathsDTO = AdminPanelWebApi.GetAuthor(selectedContact.Id, MsoLanguageID.msoLanguageIDNone);

            if (authorWithPathsDTO != null)
            {
                // Each field is overwritten from the record; Addresses, Companies and
                // ContactInformations are assigned from the record's own collections.
                selectedContact.Id = authorWithPathsDTO.Id;
                selectedContact.Prefix = authorWithPathsDTO.Prefix;
                selectedContact.Suffix = authorWithPathsDTO.Suffix;
                selectedContact.FirstName = authorWithPathsDTO.FirstName;
                selectedContact.LastName = authorWithPathsDTO.LastName;
                selectedContact.Addresses = authorWithPathsDTO.Addresses;
                selectedContact.Companies = authorWithPathsDTO.Companies;
                selectedContact.Department = authorWithPathsDTO.Department;
                selectedContact.ContactInformations = authorWithPathsDTO.ContactInformations;
            }

            return new List<AuthorAddressDTO>();
        }
    }
}
