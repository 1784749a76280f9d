/*
 * Reads contacts from the user's Outlook folders. GetContacts searches one kind of folder, or,
 * with no kind given, calls itself once for each of three kinds and joins the lists; AddSelected
 * queues picked contacts with the EntryId and StoreId that UpdateContact later needs to fetch full
 * details and alternate addresses.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;

using SoldeTo.Common;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.Models;


namespace SoldeTo.Contacts
{
    public class OutlookContactSource : IContactSource
    {
        /// <summary>
        /// Without a sourceType (the picker's search) the profile's folders of every kind are
        /// searched: the user's own, other accounts' and shared ones; cancellation is checked before
        /// and after the author lookup.
        /// </summary>
        public List<AuthorWithPathsDTO> GetContacts(string filter, CancellationToken ct, 
            ContactSourceType? sourceType = null, int? authorId = null, bool companySearch = false)
        {
            if (sourceType != null)
            {
                ct.ThrowIfCancellationRequested();

                string currentAuthorEmail = null, currentAuthorFirstName = null, currentAuthorLastName = null;
                // Only a search of the current document author's folders needs the author's
                // identity; for every other kind the email and names stay null.
                if (sourceType is ContactSourceType.CurrentDocumentAuthor)
                {
                    // An explicit authorId wins; otherwise the current author's id is asked for,
                    // and an id of zero or less skips the lookup, leaving the identity null.
                    int currentAuthorId = authorId ?? AdminPanelWebApi.GetCurrentAuthorId();
                    if (currentAuthorId > 0)
                    {
                        var author = AdminPanelWebApi.GetAuthor(currentAuthorId, Microsoft.Office.Core.MsoLanguageID.msoLanguageIDNone);
                        if (author != null)
                        {
                            // The email passed on is the author's first contact entry of type
                            // Email, as picked by BaseUtils.
                            currentAuthorEmail = BaseUtils.GetContactFirstInformation(author.ContactInformations, "Email");
                            currentAuthorFirstName = author.FirstName;
                            currentAuthorLastName = author.LastName;
                        }
                    }
                }

                ct.ThrowIfCancellationRequested();

                List<AuthorWithPathsDTO> result = new List<AuthorWithPathsDTO>();

                result = BaseUtils.GetOutlookContactsByType(sourceType.Value, currentAuthorEmail, currentAuthorFirstName,
                    currentAuthorLastName, filter, companySearch, ct);

                return result;
            }
            // Results are joined in the order Personal, OtherAccounts, Shared; a contact found
            // under several kinds appears once per kind, since nothing here removes duplicates.
            return new[] { ContactSourceType.Personal, ContactSourceType.OtherAccounts, ContactSourceType.Shared }
                .SelectMany(type => GetContacts(filter, ct, type, authorId, companySearch)).ToList();
        }

        public void AddSelected(IList selectedItems, ObservableCollection<SelectedContact> selectedContactsView, bool useAlternateAddress = false)
        {
            foreach (OutlookContact contact in selectedItems)
            {
                // Duplicates are judged by company and full name; a second contact with the same
                // name at the same company, even from another store, is skipped.
                if (selectedContactsView.Where(x => x.CompanyName == contact.CompanyName && x.FullName == contact.FullName).FirstOrDefault() == null)
                {
                    // Both EntryId and StoreId are kept because UpdateContact needs the pair to
                    // find the item again.
                    var newSelectedContact = new SelectedContact { EntryId = contact.EntryId, CompanyName = contact.CompanyName, 
                        FullName = contact.FullName, StoreId = contact.StoreId, JobTitle = contact.JobTitle,
                        Source = ContactSearchTab.Outlook, UseAlternateAddress = useAlternateAddress};
                    selectedContactsView.Add(newSelectedContact);
                }
            }
        }

        public List<AuthorAddressDTO> UpdateContact(SelectedContact selectedContact)
        {
            var authorWithPathsDTO = BaseUtils.GetOutlookContactDetails(selectedContact.EntryId, selectedContact.StoreId);
            if (authorWithPathsDTO != null)
            {
                selectedContact.Id = authorWithPathsDTO.Id;
                selectedContact.Prefix = authorWithPathsDTO.Prefix;
                selectedContact.Suffix = authorWithPathsDTO.Suffix;
                selectedContact.FirstName = authorWithPathsDTO.FirstName;
                selectedContact.LastName = authorWithPathsDTO.LastName;
                selectedContact.Addresses = authorWithPathsDTO.Addresses;
                selectedContact.Companies = authorWithPathsDTO.Companies;
                selectedContact.Department = authorWithPathsDTO.Department;
                selectedContact.ContactInformations = authorWithPathsDTO.ContactInformations;

                // Alternate addresses come only from found details; when none are found an empty
                // list is returned and the contact keeps its queued fields.
                return authorWithPathsDTO.AlternateAddresses;
            }
            return new List<AuthorAddressDTO>();
        }

    }
}
