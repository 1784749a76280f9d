// Stands in for the core's PhoneDirector, AddressDirector and ElectronicAddressDirector
// (ZalsaRen.InterAction.API.Core.Directors): they find the phones, addresses and electronic addresses held
// on the contacts of the in-memory ContactDirector.
using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Models;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class CoreDirectors
    {
        public PhoneDirector PhoneDirector => new PhoneDirector(m_Request);

        public AddressDirector AddressDirector => new AddressDirector(m_Request);

        public ElectronicAddressDirector ElectronicAddressDirector => new ElectronicAddressDirector(m_Request);
    }

    /// <summary>What the three directors share: the items of the matching contacts, filtered, sorted and paged.</summary>
    public abstract class ContactItemDirector
    {
        private readonly CoreRequest m_Request;

        protected ContactItemDirector(CoreRequest request)
        {
            m_Request = request;
        }

        protected List<ContactModel> MatchingContacts(ContactItemSearchCriteriaModel criteria)
        {
            return ContactDirector.Contacts.All().Where(c => criteria == null || string.IsNullOrEmpty(criteria.ContactId) || c.Id.ToString() == criteria.ContactId).ToList();
        }

        protected List<T> Find<T>(List<ContactModel> contacts, Func<ContactModel, List<T>> items, Func<T, DomainId> id, Func<T, DomainId> folderId,
            ContactItemSearchCriteriaModel criteria, SimpleSortModel sortContext, PagingOptionsModel pagingOptions, out int totalCount, out bool hasNextPage)
        {
            var matching = contacts.SelectMany(c => items(c) ?? new List<T>())
                .Where(i => criteria == null
                    || ((string.IsNullOrEmpty(criteria.Id) || (id(i) != null && id(i).ToString() == criteria.Id))
                        && (criteria.FolderIds == null || criteria.FolderIds.Count == 0 || (folderId(i) != null && criteria.FolderIds.Contains(folderId(i).ToString())))));
            List<T> found = sortContext != null ? sortContext.Sort(matching) : matching.ToList();
            totalCount = found.Count;
            hasNextPage = false;
            if (pagingOptions == null)
            {
                return found;
            }
            pagingOptions.FillInDefaultValues(m_Request);
            return pagingOptions.PageItems(found, out hasNextPage);
        }

        /// <summary>The one contact the criteria name, or null when they name none.</summary>
        protected static ContactModel NamedContact(ContactItemSearchCriteriaModel criteria, List<ContactModel> contacts)
        {
            return criteria != null && !string.IsNullOrEmpty(criteria.ContactId) ? contacts.FirstOrDefault() : null;
        }
    }

    public class PhoneDirector : ContactItemDirector
    {
        public PhoneDirector(CoreRequest request) : base(request)
        {
        }

        public class FindPhonesResult
        {
            public List<PhoneModel> Phones { get; set; }
            public int? TotalCount { get; set; }
            public PhoneModel PrimaryPhone { get; set; }
            public bool HasNextPage { get; set; }
        }

        /// <summary>Phones matching every criterion given; with a contact id the contact's primary phone comes too.</summary>
        public FindPhonesResult FindPhones(PhoneSearchCriteriaModel criteria, PhoneReturnOptionsModel returnOptions, SimpleSortModel sortContext, PagingOptionsModel pagingOptions)
        {
            var contacts = MatchingContacts(criteria);
            int total;
            bool hasNextPage;
            var page = Find(contacts, c => c.Phones, p => p.Id, p => p.FolderId, criteria, sortContext, pagingOptions, out total, out hasNextPage);
            return new FindPhonesResult { Phones = page, TotalCount = total, HasNextPage = hasNextPage, PrimaryPhone = NamedContact(criteria, contacts)?.PrimaryPhone };
        }
    }

    public class AddressDirector : ContactItemDirector
    {
        public AddressDirector(CoreRequest request) : base(request)
        {
        }

        public class FindAddressesResult
        {
            public List<AddressModel> Addresses { get; set; }
            public int? TotalCount { get; set; }
            public AddressModel MailingAddress { get; set; }
            public bool HasNextPage { get; set; }
        }

        /// <summary>Addresses matching every criterion given; with a contact id the contact's mailing address comes too.</summary>
        public FindAddressesResult FindAddresses(AddressSearchCriteriaModel criteria, AddressReturnOptionsModel returnOptions, SimpleSortModel sortContext, PagingOptionsModel pagingOptions)
        {
            var contacts = MatchingContacts(criteria);
            int total;
            bool hasNextPage;
            var page = Find(contacts, c => c.Addresses, a => a.Id, a => a.FolderId, criteria, sortContext, pagingOptions, out total, out hasNextPage);
            return new FindAddressesResult { Addresses = page, TotalCount = total, HasNextPage = hasNextPage, MailingAddress = NamedContact(criteria, contacts)?.MailingAddress };
        }
    }

    public class ElectronicAddressDirector : ContactItemDirector
    {
        public ElectronicAddressDirector(CoreRequest request) : base(request)
        {
        }

        public class FindElectronicAddressesResult
        {
            public List<ElectronicAddressModel> ElectronicAddresses { get; set; }
            public int? TotalCount { get; set; }
            public ElectronicAddressModel PrimaryEmail { get; set; }
            public bool HasNextPage { get; set; }
        }

        /// <summary>Electronic addresses matching every criterion given; with a contact id the contact's primary e-mail comes too.</summary>
        public FindElectronicAddressesResult FindElectronicAddresses(ElectronicAddressSearchCriteriaModel criteria, ElectronicAddressReturnOptionsModel returnOptions, SimpleSortModel sortContext, PagingOptionsModel pagingOptions)
        {
            var contacts = MatchingContacts(criteria);
            int total;
            bool hasNextPage;
            var page = Find(contacts, c => c.ElectronicAddresses, e => e.Id, e => e.FolderId, criteria, sortContext, pagingOptions, out total, out hasNextPage);
            return new FindElectronicAddressesResult { ElectronicAddresses = page, TotalCount = total, HasNextPage = hasNextPage, PrimaryEmail = NamedContact(criteria, contacts)?.PrimaryEmail };
        }
    }
}
