using System;
using System.Collections.Generic;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.Appointments;
using ZalsaRen.InterAction.API.DotNet.Domain.Activities;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain.AdditionalFields;
using ZalsaRen.InterAction.API.Common;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Contacts
{
    /// <summary>
    /// An alert about activity involving contacts.
    /// </summary>
    public class ContactAlert
    {

        public ActivityTypeGroup ActivityTypeGroup
        {
            get;
            internal set;
        }

        public GlobalDateTime DateTime
        {
            get;
            internal set;
        }

        public ModificationInfo Created
        {
            get;
            internal set;
        }

        public List<Contact> Contacts
        {
            get;
            internal set;
        }

        public List<Activity> ChildActivities
        {
            get;
            internal set;
        }

        public Appointment ChildAppointment
        {
            get;
            internal set;
        }

    }

    /// <summary>
    /// A named category of contacts.
    /// </summary>
    public class ContactCategory : DomainObject, IBasicObject
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public new DomainId Id
        {
            // The new modifier hides the base Id, so this setter does not call MarkGhost, while
            // base Equals and GetHashCode still use the base id, which is never set through this
            // property.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get;
            set;
        }
    }

    /// <summary>
    /// A contact returned by a match search, with the fields that matched.
    /// </summary>
    public class MatchedContact
    {
        /// <summary>
        /// Gets or sets the matched contact.
        /// </summary>
        /// <value>The contact.</value>
        public Contact Contact
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the fields that matched.
        /// </summary>
        /// <value>The matched fields.</value>
        public IList<ContactMatchField> MatchedFields
        {
            // The match list may be null when nothing has assigned it.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the relevance of the match.
        /// </summary>
        /// <value>The relevance.</value>
        public int Relevance
        {
            get;
            set;
        }
    }
}
