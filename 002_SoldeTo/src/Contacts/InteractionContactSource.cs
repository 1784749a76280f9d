/*
 * Adapts InterAction search results to the contact picker. GetContacts runs a name or company
 * search through BaseUtils, AddSelected queues picked results as SelectedContact entries keyed by
 * their InterAction id, and UpdateContact later fills a queued entry with full details fetched by
 * that id and hands back its alternate addresses.
 */
using System;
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
    public class InterActionContactSource : IContactSource
    {
        public void AddSelected(IList selectedItems, ObservableCollection<SelectedContact> selectedContactsView, bool useAlternateAddress = false)
        {
            foreach (InterActionContact iaContact in selectedItems)
            {
                Logger.Log("  Trying to add contact " + iaContact.FullName + " to queue for insertion");
                // Duplicates are judged by company and full name, not id: picking two different
                // contacts with the same name at the same company adds only the first.
                if (selectedContactsView.Where(x => x.CompanyName == iaContact.CompanyName && x.FullName == iaContact.FullName).FirstOrDefault() == null)
                {
                    // EntryId holds the InterAction id that UpdateContact looks up; Id stays unset
                    // until then.
                    var newSelected = new SelectedContact
                    {
                        EntryId = iaContact.Id,
                        CompanyName = iaContact.CompanyName,
                        FullName = iaContact.FullName,
                        JobTitle = iaContact.JobTitle,
                        Source = ContactSearchTab.InterAction,
                        SecondEntryId = String.Empty,
                        UseAlternateAddress = useAlternateAddress
                    };
                    selectedContactsView.Add(newSelected);
                    Logger.Log("  Added contact " + newSelected.FullName + " to queue for insertion");
                }
            }
        }

        public List<AuthorWithPathsDTO> GetContacts(string filter, CancellationToken ct, ContactSourceType? sourceType = null, int? authorId = null, bool companySearch = false)
        {
            try
            {
                Logger.Log(string.Format("      >> Enter GetInterActionContacts('{0}', ThreadId: {1})", filter, Thread.CurrentThread.ManagedThreadId));

                List<AuthorWithPathsDTO> result = null;

                result = BaseUtils.GetInterActionContactsByType(filter, companySearch, ct);

                Logger.Log(string.Format("      << Exit GetInterActionContacts(ThreadId: {0}) with {1} found", 
                    Thread.CurrentThread.ManagedThreadId, result != null ? result.Count.ToString() : null));

                // A successful search with no result list gives an empty list, while any error
                // other than cancellation yields null from the catch below, so callers can tell
                // the two apart.
                return result ?? new List<AuthorWithPathsDTO>();

            }
            catch (OperationCanceledException oce)
            {
                Logger.Log(string.Format("      << Exit GetInterActionContacts(ThreadId: {0}) cancelled", Thread.CurrentThread.ManagedThreadId));
                // Cancellation is logged and rethrown so a cancelled search stops the caller
                // instead of being read as an empty result.
                throw oce;
            }
            catch (Exception e)
            {
                Logger.Log(string.Format("      << Exit GetInterActionContacts(ThreadId: {0}) with errors", Thread.CurrentThread.ManagedThreadId));
                // The exception is logged and not rethrown.
                Logger.LogException(e);
                return null;
            }
        }

        public List<AuthorAddressDTO> UpdateContact(SelectedContact selectedContact)
        {
            // Details come from the entry's EntryId; when none are found the contact is left as
            // queued and null is returned rather than an empty list.
            var authorWithPathsDTO = BaseUtils.GetInteractionContactDetails(selectedContact.EntryId);

            if (authorWithPathsDTO != null)
            {
                // Id is replaced by the id the details carry.
                selectedContact.Id = authorWithPathsDTO.Id;
                selectedContact.Prefix = authorWithPathsDTO.Prefix;
                selectedContact.Suffix = authorWithPathsDTO.Suffix;
                selectedContact.FirstName = authorWithPathsDTO.FirstName;
                selectedContact.LastName = authorWithPathsDTO.LastName;
                selectedContact.Addresses = authorWithPathsDTO.Addresses;
                selectedContact.Companies = authorWithPathsDTO.Companies;
                selectedContact.Department = authorWithPathsDTO.Department;
                selectedContact.ContactInformations = authorWithPathsDTO.ContactInformations;

                Logger.Log(string.Format("  Got InterAction details for contact {0} {1} (ID {2})",
                authorWithPathsDTO.FirstName, authorWithPathsDTO.LastName, authorWithPathsDTO.Id));
            }
            return authorWithPathsDTO?.AlternateAddresses;
        }
    }
}
