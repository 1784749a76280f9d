// Stands in for the core's PhoneDirector (ZalsaRen.InterAction.API.Core.Directors): finds the phones held on
// the contacts of the in-memory ContactDirector.
using System.Collections.Generic;
using System.Linq;
using ZalsaRen.InterAction.API.Core.Models;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class CoreDirectors
    {
        public PhoneDirector PhoneDirector => new PhoneDirector(m_Request);
    }

    public class PhoneDirector
    {
        private readonly CoreRequest m_Request;

        public PhoneDirector(CoreRequest request)
        {
            m_Request = request;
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
            var contacts = ContactDirector.Contacts.All().Where(c => criteria == null || string.IsNullOrEmpty(criteria.ContactId) || c.Id.ToString() == criteria.ContactId).ToList();
            var phones = contacts.SelectMany(c => c.Phones ?? new List<PhoneModel>())
                .Where(p => criteria == null
                    || ((string.IsNullOrEmpty(criteria.Id) || (p.Id != null && p.Id.ToString() == criteria.Id))
                        && (criteria.FolderIds == null || criteria.FolderIds.Count == 0 || (p.FolderId != null && criteria.FolderIds.Contains(p.FolderId.ToString())))));
            List<PhoneModel> found = sortContext != null ? sortContext.Sort(phones) : phones.ToList();
            bool hasNextPage = false;
            if (pagingOptions != null)
            {
                pagingOptions.FillInDefaultValues(m_Request);
            }
            return new FindPhonesResult
            {
                Phones = pagingOptions != null ? pagingOptions.PageItems(found, out hasNextPage) : found,
                TotalCount = found.Count,
                HasNextPage = hasNextPage,
                PrimaryPhone = criteria != null && !string.IsNullOrEmpty(criteria.ContactId) ? contacts.Select(c => c.PrimaryPhone).FirstOrDefault() : null
            };
        }
    }
}
