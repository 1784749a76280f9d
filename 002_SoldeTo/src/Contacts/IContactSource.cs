/*
 * Contract for a contact source. GetContacts filters contacts, honours a CancellationToken and
 * takes an optional source type, author id and company-search flag. UpdateContact returns
 * addresses, and AddSelected puts the chosen items into an observable collection.
 */
using SoldeTo.Common;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.Models;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;

namespace SoldeTo.Contacts
{
    public interface IContactSource
    {
        List<AuthorWithPathsDTO> GetContacts(string filter, CancellationToken ct, ContactSourceType? sourceType = null, int? authorId = null, bool companySearch = false);

        List<AuthorAddressDTO> UpdateContact(SelectedContact contact);

        void AddSelected(IList selectedItems, ObservableCollection<SelectedContact> selectedContactsView, bool useAlternateAddress = false);
    }
}
