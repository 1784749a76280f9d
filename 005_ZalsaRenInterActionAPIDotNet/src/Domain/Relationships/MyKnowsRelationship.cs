using System;
using System.Collections.Generic;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Relationships
{
    /// <summary>
    /// Represents a Knows Relationship between the currently logged in Contact and a Contact.
    /// </summary>
    /// <remarks>
    /// This is a wrapper Class around a Relationship with a Knows relationshiptype. Since
    /// most Contacts will only have one Knows relationship, we treat this as part of
    /// the Contact object.
    /// </remarks> 
    public class MyKnowsRelationship : PropertyNotifyObject
    {
        /// <summary>
        /// The Contact to whom this is a Knows Relationship.
        /// </summary> 
        private Contact m_contact;

        /// <summary>
        /// Flag to indicate whether an attempt has been made to load the Relationship.
        /// </summary> 
        private bool m_loadAttempted;

        /// <summary>
        /// The underlying Knows Relationship.
        /// </summary> 
        private Relationship m_relationship;

        /// <summary>
        /// Let internal construction send in a Contact
        /// </summary> 
        internal MyKnowsRelationship(Contact contact)
        {
            // Nothing is loaded here. The lookup waits for the first ValidRelationship read.
            m_loadAttempted = false;
            m_contact = contact;
        }

        /// <summary>
        /// Sets up a Search Criteria with the Relationship Filter.
        /// </summary> 
        private Relationship getMyKnowsRelationship()
        {
            LazyList<Relationship> relationships = 
                new LazyList<Relationship>(new RelationshipPopulator(m_contact));

            // Only a single, non-deleted match counts. Zero matches or several are both treated as
            // no relationship.
            if (relationships.Count == 1 && relationships[0] != null
                && relationships[0].PendingAction != UpdateActionIndicator.Delete)
                return relationships[0];

            return null;
        }

        /// <summary>
        /// Returns whether a valid Relationship exists
        /// </summary>
        private bool ValidRelationship
        {
            // Runs the server lookup at most once. A miss is cached too, so later server-side
            // changes are not seen.
            get
            {
                if (!m_loadAttempted)
                {
                    m_relationship = getMyKnowsRelationship();
                    m_loadAttempted = true;
                }

                return (m_relationship != null);
            }
        }

        /// <summary>
        /// Deletes a KnowsRelationship
        /// </summary>
        public void DeleteKnowsRelationship()
        {
            if (ValidRelationship)
            {
                if (m_relationship != null)
                {
                    // A saved relationship is only marked for deletion. An unsaved one is dropped,
                    // and since the load flag stays set, it is not fetched again.
                    if (m_relationship.Id != null)
                    {
                        m_relationship.PendingAction = UpdateActionIndicator.Delete;
                    }
                    else
                    {
                        m_relationship = null;
                    }
                }
            }

        }

        /// <summary>
        /// Adds a KnowsRelationship
        /// </summary>
        public void AddKnowsRelationship()
        {
            // Throws when a relationship is already known. The check may trigger the first load.
            if (ValidRelationship)
            {
                throw new DotNetAPIException(ErrorCode.RelationshipAlreadyExists, 
                    ErrorCode.GetMeaning(ErrorCode.RelationshipAlreadyExists));
            }
            else
            {
                CreateRelationship();
            }
        }

        /// <summary>
        /// Sets up a new Knows relationship between the currently logged-in user and the Contact
        /// </summary>
        private void CreateRelationship()
        {
            m_relationship = new Relationship();
            m_relationship.RelatedContact = m_contact;
            if (m_contact.Connection != null)
            {
                // Current user to the contact. The type lookup takes the first result and fails if
                // none is returned. Without a connection, Contact and RelationshipType stay unset.
                m_relationship.Contact = m_contact.Connection.CurrentActiveUser.Contact;

                RelationshipTypeSearchCriteria searchCriteria = new RelationshipTypeSearchCriteria();
                searchCriteria.Id = InterActionConstants.RelationshipTypeId.Knows;
                m_relationship.RelationshipType = m_contact.Connection.Relationships.FindRelationshipTypes(searchCriteria)[0];
            }
            // Marks the load as done so that ValidRelationship does not overwrite the new unsaved
            // relationship with a server lookup.
            m_loadAttempted = true;
        }

        /// <summary>
        /// Gets a displayable representation of this relationship.
        /// </summary>
        /// <returns>String representation of the object.</returns>
        public override string ToString()
        {
            if (ValidRelationship)
            {
                return m_relationship.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets or sets the UpdateAction for the client object.
        /// </summary>
        /// <value>To insert a Know relationship Set the value to UpdateAction.Create. To delete a Know Relationship Set the value to UpdateAction.Delete. Any changes not made to the relationship object must be followed by a call to the Update method of the ApiClientInterface.Relationship Manager.</value>
        /// <seealso cref="ZalsaRen.InterAction.API.DotNet.UpdateActionIndicator"/>
        public UpdateActionIndicator PendingAction
        {
            get
            {
                // Reads the cached state only. It never starts the lazy load.
                if (m_relationship == null)
                    return UpdateActionIndicator.None;
                return m_relationship.PendingAction;
            }
            set
            {
                if (m_relationship != null)
                    m_relationship.PendingAction = value;
            }
        }

        /// <summary>
        /// Gets or sets the free-text description of the relationship between the two contacts.
        /// </summary>
        /// <value>The free-text description of the Known Relationship.</value>
        public string Description
        {
            get
            {
                if (ValidRelationship)
                {
                    return m_relationship.Description;
                }

                return String.Empty;
            }
            set
            {
                if (!ValidRelationship)
                {
                    CreateRelationship();
                }
                // The local variable starts null and is passed to SetValue only for change
                // notification. The value stored is whatever SetValue leaves in it.
                string newValue = null;
                this.SetValue<string>("Description", ref newValue, value);
                m_relationship.Description = newValue;
            }
        }

        /// <summary>
        /// Returns if a valid relationship has been found
        /// </summary>
        internal bool RelationshipLoaded
        {
            // Unlike ValidRelationship, this never starts a load. Before the first lookup it
            // reports false.
            get { return (m_loadAttempted && (m_relationship != null)); }
            
        }

        /// <summary>
        /// Returns the Relationship for this KnowsRelationship
        /// </summary>
        public Relationship Relationship
        {
            get
            {
                if (ValidRelationship)
                {
                    return m_relationship;
                }

                return null;
            }
            internal set
            {
                // Setting the relationship directly, null included, counts as loaded, so no server
                // lookup follows.
                m_relationship = value;
                m_loadAttempted = true;
            }
        }

        /// <summary>
        /// Gets or sets whether Relationship is private.
        /// </summary>
        /// <returns>True if the currently logged in user owns the contact that is showing the relationship record. </returns>
        /// <remarks>This is determined to be true if the current user is an Interactor</remarks>
        public bool IsPrivate
        {
            get { return ValidRelationship && m_relationship.IsPrivate; }
            set
            {
                if (!ValidRelationship)
                {
                    CreateRelationship();
                }

                // The local starts false, so SetValue notifies relative to false, not to the
                // current IsPrivate.
                bool newValue = false;
                this.SetValue<bool>("IsPrivate", ref newValue, value);
                m_relationship.IsPrivate = newValue;
            }
        }

        /// <summary>
        /// Gets or sets the strength of a Relationship.
        /// </summary>
        /// <remarks>The Relationship Strength range of values is based on the values entered in the RelationShipStrength master file.</remarks>
        public RelationshipStrengthRangeItem StrengthLevel
        {
            get
            {
                if (ValidRelationship)
                {
                    return m_relationship.StrengthLevel;
                }
                return null;
            }
            set
            {
                if (!ValidRelationship)
                {
                    CreateRelationship();
                }
                // Assigns the value once directly and then again with the value SetValue leaves
                // behind.
                m_relationship.StrengthLevel = value;
                RelationshipStrengthRangeItem newValue = null;
                this.SetValue<RelationshipStrengthRangeItem>("StrengthLevel", ref newValue, value);
                m_relationship.StrengthLevel = newValue;
            }
        }

        private class RelationshipPopulator : LazyList<Relationship>.AbstractPopulator
        {
            public RelationshipPopulator(Contact parent) : base(parent) {}

            public override IList<Relationship> Items
            {
                get
                {

                    // Needs a saved contact, a connection and a current user contact. Otherwise it
                    // returns an empty list, which callers read as no relationship.
                    if (Parent.Id != null 
                        && Parent.Connection != null &&
                        Parent.Connection.CurrentActiveUser.Contact != null)
                    {
                        RelationshipManager relManager = Parent.Connection.Relationships;

                        RelationshipSearchCriteriaData sc = new RelationshipSearchCriteriaData();

                        sc.ContactId = Parent.Connection.CurrentActiveUser.Contact.Id.ToString();
                        sc.RelatedContactId = Parent.Id.ToString();
                        // Searches for Knows relationships going from the current user to this
                        // contact only.
                        sc.RelationshipTypeId = InterActionConstants.RelationshipTypeId.Knows.ToString();

                        // ask for contact and related contact data
                        RelationshipReturnOptionsData returnFields = new RelationshipReturnOptionsData();

                        returnFields.IncludeContact = true;
                        returnFields.IncludeRelatedContact = true;

                        return relManager.GetRelationshipObjects(sc, returnFields, 
                            new PageContext(Enumeration.PagingMode.StandardPaging));
                    }
                    return new List<Relationship>();
                }
            }
        }
    }
}
