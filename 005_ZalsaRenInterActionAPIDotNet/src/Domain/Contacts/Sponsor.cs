/*
 * Represents a sponsor of a contact, with its user, folder, primary flag and modification info,
 * and loads the sponsoring contact lazily from ContactId. The Contact getter forces a load through
 * SponsorContactPopulator and returns the first loaded contact or null, while the setter replaces
 * the list contents directly.
 */
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Contacts
{
    public class Sponsor : DomainObject, IModificationInfo
    {
        private LazyList<Contact> m_contactList;

        public Sponsor()
        {
            m_contactList = new LazyList<Contact>(new SponsorContactPopulator(this));
        }

        public Contact Contact
        {
            get
            {
                // Loads before reading InternalList so the first read sees the fetched contact;
                // FirstOrDefault gives null when the search found nothing.
                m_contactList.Load();
                return m_contactList.InternalList.FirstOrDefault();
            }
            set
            {
                // Clears first so the list holds exactly one entry; assigning null stores a null
                // entry, and the getter then returns null.
                m_contactList.InternalList.Clear();
                m_contactList.InternalList.Add(value);
            }
        }

        /// <summary>
        /// Id that SponsorContactPopulator searches for; while it is null no lookup is made, and
        /// Contact returns null unless it was set directly.
        /// </summary>
        internal DomainId ContactId { get; set; }

        public ModificationInfo Created { get { return GetCreatedInfo(); } internal set { SetCreatedInfo(value); } }

        public ModificationInfo LastModified { get { return GetLastModifiedInfo(); } internal set { SetLastModifiedInfo(value); } }

        public User User { get; set; }

        public Folder Folder { get; set; }

        public bool IsPrimary { get; set; }

        private class SponsorContactPopulator : LazyList<Contact>.AbstractPopulator
        {
            public SponsorContactPopulator(Sponsor parent) : base(parent) { }

            public override IList<Contact> Items
            {
                get
                {
                    var sponsor = (Sponsor)Parent;
                    // Both the contact id and a connection are needed; otherwise an empty list is
                    // returned.
                    if (sponsor.ContactId != null && sponsor.Connection != null)
                    {
                        var options = ContactReturnOptions.EasyOptions.NoPhonesAndAddresses;
                        options.IncludeAdditionalFieldDefinitions = AdditionalFieldTypeIndicator.None;
                        options.IncludeAdditionalFields = AdditionalFieldTypeIndicator.None;
                        options.IncludeKnowsRelationship = false;
                        // The sponsoring contact's own sponsors are not requested, so loading a
                        // sponsor's contact does not load further sponsors.
                        options.IncludeSponsors = false;
                        options.UserFirmPreference = UserFirmPreferenceIndicator.Preferred;
                        // Takes at most the first match; an empty list is returned when the exact
                        // id search finds no contact.
                        return sponsor.Connection.Contacts.FindContacts(new ContactSearchCriteria
                        {
                            Id = sponsor.ContactId, ContactSearchType = ContactSearchType.Exact
                        }, options, new PageContext(PagingMode.NoPaging)).Take(1).ToList();
                    }
                    return new List<Contact>();
                }
            }
        }
    }
}
