// Stands in for the core's ContactDirector searches by e-mail address and by free search terms
// (ZalsaRen.InterAction.API.Core.Directors): both read the contacts held in memory by ContactDirector.
using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core.Models;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class ContactDirector
    {
        public class FindContactsByEmailResult : FindContactsResult
        {
            /// <summary>Each address asked for that some contact has, with the ids of those contacts.</summary>
            public Dictionary<string, List<DomainId>> MatchedEmails { get; set; }
        }

        public class MatchedContact
        {
            public ContactModel Contact { get; set; }
            public List<string> MatchFields { get; set; }
            public int Relevance { get; set; }
        }

        public class FindContactsByTermsResult
        {
            public List<MatchedContact> Contacts { get; set; }
            public string SearchText { get; set; }
            public int? TotalCount { get; set; }
            public bool HasNextPage { get; set; }
            public List<AdditionalFieldDefinitionModel> AdditionalFieldDefinitions { get; set; }
        }

        /// <summary>Contacts in the scope that have one of the addresses (case does not matter).</summary>
        public FindContactsByEmailResult FindContactsByEmail(ContactSearchByEmailCriteriaModel criteria, ContactReturnOptionsModel returnOptions, PagingOptionsModel pagingOptions, SimpleSortModel sortContext)
        {
            var wanted = new HashSet<string>((criteria.EmailAddresses ?? new List<string>()).Where(e => !string.IsNullOrWhiteSpace(e)).Select(e => e.Trim()), StringComparer.OrdinalIgnoreCase);
            var matched = new Dictionary<string, List<DomainId>>(StringComparer.OrdinalIgnoreCase);
            var found = new List<ContactModel>();
            foreach (ContactModel contact in Contacts.All().Where(c => InScope(c, criteria.UserFirmScope, criteria.ContactEntityType)))
            {
                var addresses = (contact.ElectronicAddresses ?? new List<ElectronicAddressModel>()).Select(e => e.AddressText).Where(wanted.Contains).ToList();
                foreach (string address in addresses)
                {
                    List<DomainId> ids;
                    if (!matched.TryGetValue(address, out ids))
                    {
                        matched[address] = ids = new List<DomainId>();
                    }
                    ids.Add(contact.Id);
                }
                if (addresses.Count > 0)
                {
                    found.Add(contact);
                }
            }
            FindContactsResult page = Page(found, pagingOptions, sortContext);
            return new FindContactsByEmailResult { Contacts = page.Contacts, TotalCount = page.TotalCount, HasNextPage = page.HasNextPage, MatchedEmails = matched };
        }

        /// <summary>
        /// Contacts in the scope where every term starts one of the name, company or e-mail fields; the more fields
        /// match, the higher the relevance, and the most relevant come first unless a sort is given.
        /// </summary>
        public FindContactsByTermsResult FindContactsByTerms(ContactSearchByTermsCriteriaModel criteria, ContactReturnOptionsModel returnOptions, PagingOptionsModel pagingOptions, SimpleSortModel sortContext)
        {
            string[] terms = (criteria.SearchTerms ?? string.Empty).Split(new[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
            var matches = new List<MatchedContact>();
            foreach (ContactModel contact in Contacts.All().Where(c => InScope(c, criteria.UserFirmScope, criteria.ContactEntityType)))
            {
                // matched fields are named as the client reads them (ContactMatchField), firm or user by the contact's scope
                bool user = contact.UserFirmScope == UserFirmScopeIndicator.User;
                var fields = new Dictionary<string, IEnumerable<string>>
                {
                    { (user ? ContactMatchField.UserFirstName : ContactMatchField.FirmFirstName).ToString(), new[] { contact.FirstName } },
                    { (user ? ContactMatchField.UserLastName : ContactMatchField.FirmLastName).ToString(), new[] { contact.LastName } },
                    { (user ? ContactMatchField.UserCompanyName : ContactMatchField.FirmCompanyName).ToString(), new[] { contact.CompanyName } },
                    { (user ? ContactMatchField.UserBusinessElectronicAddress : ContactMatchField.FirmElectronicAddress).ToString(), (contact.ElectronicAddresses ?? new List<ElectronicAddressModel>()).Select(e => e.AddressText) }
                };
                Func<string, List<string>> fieldsStartingWith = term => fields
                    .Where(f => f.Value.Any(v => v != null && v.StartsWith(term, StringComparison.OrdinalIgnoreCase))).Select(f => f.Key).ToList();
                List<List<string>> perTerm = terms.Select(fieldsStartingWith).ToList();
                if (terms.Length > 0 && perTerm.All(f => f.Count > 0))
                {
                    List<string> matchFields = perTerm.SelectMany(f => f).Distinct().ToList();
                    matches.Add(new MatchedContact { Contact = contact, MatchFields = matchFields, Relevance = matchFields.Count });
                }
            }
            List<MatchedContact> ordered = sortContext != null && sortContext.Levels.Count > 0
                ? sortContext.Sort(matches.Select(m => m.Contact)).Select(c => matches.First(m => m.Contact == c)).ToList()
                : matches.OrderByDescending(m => m.Relevance).ThenBy(m => m.Contact.LastName).ToList();
            bool hasNextPage = false;
            if (pagingOptions != null)
            {
                pagingOptions.FillInDefaultValues(m_Request);
                ordered = pagingOptions.PageItems(ordered, out hasNextPage);
            }
            return new FindContactsByTermsResult { Contacts = ordered, SearchText = string.Join(" ", terms), TotalCount = matches.Count, HasNextPage = hasNextPage };
        }

        /// <summary>Firm contacts, the user's own user contacts, or both; other scopes see every contact.</summary>
        private bool InScope(ContactModel contact, UserFirmScopeIndicator scope, ContactEntityTypeIndicator? entityType)
        {
            bool own = contact.UserFirmScope == UserFirmScopeIndicator.User && contact.CreateId == m_Request.Session.UserIDAsDomainId;
            bool inScope = scope == UserFirmScopeIndicator.Firm ? contact.UserFirmScope != UserFirmScopeIndicator.User
                : scope == UserFirmScopeIndicator.User ? own
                : contact.UserFirmScope != UserFirmScopeIndicator.User || own;
            return inScope && (entityType == null || contact.ContactEntityType == entityType);
        }
    }
}
