using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Relationships
{
    /// <summary>
    /// This object contains the full list of coworkers from the firm contact that may
    /// also have relationships to another contact in InterAction. This object is returned
    /// from FindCoworkers.
    /// </summary>
    public class CoworkerConnection : DomainObject
    {
        /// <summary>
        /// User contact that is a coworker of the other contact
        /// </summary>
        public Contact Coworker
        {
            // Only the library fills these properties, when it builds the result of a coworker
            // search.
            get;
            internal set;
        }
        /// <summary>
        /// The contacts that this coworker has a relationship with.
        /// This list may be empty or may contain one or more contacts.
        /// </summary>
        public List<Contact> ConnectedContacts
        {
            get;
            internal set;
        }  
        /// <summary>
        /// The relationships of the coworker to the connected contacts.
        /// Note that a coworker can have more than one relationship.
        /// This list may also be empty if there are no connected contacts.
        /// </summary>
        public List<Relationship> Relationships
        {
            // Entries are not guaranteed to line up with ConnectedContacts, because one coworker
            // can have more than one relationship with the same contact.
            get;
            internal set;
        }        
    }
}
