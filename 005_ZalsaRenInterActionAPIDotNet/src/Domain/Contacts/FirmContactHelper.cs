/*
 * Tracks the current user's single Knows relationship to a firm contact and lazily fetches the
 * contact's sponsors. The relationship list is filled on first use by RelationshipPopulator.
 * setMyKnowsRelationshipInternal marks, adds or appends entries and flags the helper itself as
 * Modify. getMyKnowsRelationship hides an entry marked Delete, while
 * getMyKnowsRelationshipInternal still returns it.
 */
using System.Collections.Generic;
using System.ServiceModel;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.DotNet.Domain.Relationships;
using ZalsaRen.InterAction.API.DotNet.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Contacts
{
    internal class FirmContactHelper : UpdateableObject
    {
        /// <summary>
        /// Holds zero or one Knows relationship; every accessor treats any count other than one as
        /// having none.
        /// </summary>
        private LazyList<Relationship> m_myKnowsRelationship;

        internal FirmContactHelper(Contact contact)
        {
            m_myKnowsRelationship = new LazyList<Relationship>(new RelationshipPopulator(contact));
        }

        internal Relationship getMyKnowsRelationship()
        {
            // Returns null for an empty list, more than one entry, a null entry or an entry whose
            // pending action is Delete, so a relationship removed through
            // setMyKnowsRelationshipInternal(Delete) disappears here at once.
            if (m_myKnowsRelationship.Count == 1 && m_myKnowsRelationship[0] != null && m_myKnowsRelationship[0].PendingAction != UpdateActionIndicator.Delete)
            {
                return m_myKnowsRelationship[0];
            }

            return null;
        }

        internal void setMyKnowsRelationshipInternal(UpdateActionIndicator indicator)
        {
            this.setMyKnowsRelationshipInternal(null, indicator);
        }

        internal void setMyKnowsRelationshipInternal(Relationship relationship, UpdateActionIndicator indicator)
        {
            // Delete only marks the single existing entry: the entry stays in the list and
            // getMyKnowsRelationshipInternal still returns it, while an empty list is left as it
            // is.
            if (indicator == UpdateActionIndicator.Delete)
            {
                if (m_myKnowsRelationship.InternalList.Count == 1 && m_myKnowsRelationship.InternalList[0] != null)
                {
                    m_myKnowsRelationship.InternalList[0].PendingAction = UpdateActionIndicator.Delete;
                }
            }
            else if (indicator == UpdateActionIndicator.Create)
            {
                // Create adds a blank Relationship only when the list is empty; with one entry
                // already present, even one marked Delete, it throws instead.
                if (m_myKnowsRelationship.InternalList.Count == 0)
                {
                    m_myKnowsRelationship.InternalList.Add(new Relationship());
                    m_myKnowsRelationship.InternalList[0].PendingAction = UpdateActionIndicator.Create;
                }
                else
                {
                    throw new DotNetAPIException(ErrorCode.DotNetAddMyKnowsRelationshipInvalidOperation, ErrorCode.GetMeaning(ErrorCode.DotNetAddMyKnowsRelationshipInvalidOperation));
                }
            }
            else if (indicator == UpdateActionIndicator.Unspecified && relationship != null)
            {
                m_myKnowsRelationship.InternalList.Add(relationship);
            }

            // Reached for every indicator that did not throw, so even a Delete on an empty list
            // marks the helper Modify.
            PendingAction = UpdateActionIndicator.Modify;
        }

        internal Relationship getMyKnowsRelationshipInternal()
        {
            // Reads InternalList directly instead of the Count and indexer used by
            // getMyKnowsRelationship, and keeps entries marked Delete.
            if (m_myKnowsRelationship.InternalList.Count == 1 && m_myKnowsRelationship.InternalList[0] != null)
            {
                return m_myKnowsRelationship.InternalList[0];
            }

            return null;
        }

        private class RelationshipPopulator : LazyList<Relationship>.AbstractPopulator
        {
            public RelationshipPopulator(Contact parent) : base(parent) { }

            public override System.Collections.Generic.IList<Relationship> Items
            {
                get
                {
                    // The query needs the contact's id, a connection and the current user's own
                    // contact; if any is missing, the list loads empty.
                    if ((Parent).Id != null && (Parent).Connection != null && (Parent).Connection.CurrentUser.Contact != null)
                    {
                        var manager = (Parent).Connection.Relationships;
                        // Searches for Knows relationships from the current user's contact to this
                        // contact, loading both contacts on each result, with no page context.
                        var criteria = new RelationshipSearchCriteriaData
                        {
                            ContactId = (Parent).Connection.CurrentUser.Contact.Id.ToString(),
                            RelatedContactId = (Parent).Id.ToString(),
                            RelationshipTypeId = InterActionConstants.RelationshipTypeId.Knows.ToString()
                        };
                        var returnOptions = new RelationshipReturnOptionsData { IncludeContact = true, IncludeRelatedContact = true };
                        return manager.GetRelationshipObjects(criteria, returnOptions, (PageContext)null);
                    }
                    return new List<Relationship>();
                }
            }
        }

        internal class FirmContactPopulator : LazyList<Sponsor>.AbstractPopulator
        {
            public FirmContactPopulator(Contact parent) : base(parent) { }

            public override System.Collections.Generic.IList<Sponsor> Items
            {
                get
                {
                    if ((Parent).Id != null && (Parent).Connection != null)
                    {
                        // Sponsors are fetched here only when the contact's own return options
                        // left them out; if they were included, this returns an empty list.
                        if (((Contact)Parent).Context.ReturnOptions.IncludeSponsors == false)
                        {
                            // Re-reads the same contact by exact id with sponsors on and phones,
                            // addresses, additional fields and the Knows relationship off, then
                            // returns the first result's sponsors.
                            var options = ContactReturnOptions.EasyOptions.NoPhonesAndAddresses;
                            options.IncludeAdditionalFieldDefinitions = AdditionalFieldTypeIndicator.None;
                            options.IncludeAdditionalFields = AdditionalFieldTypeIndicator.None;
                            options.IncludeKnowsRelationship = false;
                            options.IncludeSponsors = true;
                            options.UserFirmPreference = UserFirmPreferenceIndicator.Preferred;
                            Contact contact = (Parent).Connection.Contacts.FindContacts(new ContactSearchCriteria { Id = (Parent).Id, ContactSearchType = ContactSearchType.Exact }, options, new PageContext(PagingMode.NoPaging))[0];
                            return contact.FirmContactInformation.Sponsors;
                        }
                    }
                    return new List<Sponsor>();
                }
            }
        }
    }
}
