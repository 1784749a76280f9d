/*
 * Pairs a contact and a related contact with an optional Relationship. When a Relationship is set
 * and carries the contact, it takes precedence over the values stored directly, which serve only
 * as fallbacks. Equality and hashing are based on the resolved Contact, RelatedContact and
 * Relationship. Two instances built differently but resolving to the same objects therefore
 * compare equal.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.Relationships;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Milestones
{
    public class MilestoneRelationshipInformation
    {
        private Contact m_contact;
        private Contact m_relatedContact;

        public Relationship Relationship
        {
            get;
            set;
        }

        /// <summary>
        /// ContactId checks the stored contact first and only then the resolved Contact, the
        /// reverse of the Contact getter. With a stored contact of Id 5 and a Relationship.Contact
        /// of Id 7, ContactId gives 5 while Contact returns the Id-7 contact.
        /// </summary>
        internal DomainId ContactId
        {
            get
            {
                if (m_contact != null && m_contact.Id != null)
                {
                    return m_contact.Id;
                }
                else if (Contact != null)
                {
                    return Contact.Id;
                }
                return null;
            }
        }

        internal DomainId RelatedContactId
        {
            get
            {
                if (m_relatedContact != null && m_relatedContact.Id != null)
                {
                    return m_relatedContact.Id;
                }
                else if (RelatedContact != null)
                {
                    return RelatedContact.Id;
                }
                return null;
            }
        }

        public Contact Contact
        {
            get
            {
                // While Relationship.Contact is non-null, a value assigned through the Contact
                // setter stays hidden from this getter.
                if (Relationship != null && Relationship.Contact != null)
                {
                    return Relationship.Contact;
                }
                else
                {
                    return m_contact;
                }
            }
            set
            {
                m_contact = value;
            }
        }

        public Contact RelatedContact
        {
            get
            {
                if (Relationship != null && Relationship.RelatedContact != null)
                {
                    return Relationship.RelatedContact;
                }
                else
                {
                    return m_relatedContact;
                }
            }
            set
            {
                m_relatedContact = value;
            }
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // An exact type match is required, so an instance of a subclass never equals this one.
            if (obj.GetType() != typeof(MilestoneRelationshipInformation))
            {
                return false;
            }
            return Equals((MilestoneRelationshipInformation)obj);
        }

        public bool Equals(MilestoneRelationshipInformation other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return Equals(other.Contact, Contact) && Equals(other.RelatedContact, RelatedContact) && Equals(other.Relationship, Relationship);
        }

        /// <summary>
        /// This hashes the resolved contacts, the same values that Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            // unchecked lets the multiply-by-397 combination wrap on overflow instead of throwing
            // in checked builds. A null part contributes 0, so all three null gives a hash of 0.
            unchecked
            {
                var contact = Contact;
                var relatedContact = RelatedContact;
                var result = contact != null ? contact.GetHashCode() : 0;
                result = (result * 397) ^ (relatedContact != null ? relatedContact.GetHashCode() : 0);
                result = (result * 397) ^ (Relationship != null ? Relationship.GetHashCode() : 0);
                return result;
            }
        }
    }
}
