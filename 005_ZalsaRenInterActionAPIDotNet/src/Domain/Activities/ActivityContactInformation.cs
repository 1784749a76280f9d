using System;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Activities
{
    /// <summary>
    /// Restricted object containing information about a contact assiciated to an activity.
    /// </summary>
    public class ActivityContactInformation : DomainObject
    {
        /// <summary>
        /// Gets or sets the id of the contact associated with the activity
        /// </summary>
        /// <value>The contact id</value>
        public DomainId ContactId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the displayname of the contact associated with the activity
        /// </summary>
        /// <value>The display name</value>
        public string DisplayName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the type of contact associated with the activity (company, person...etc.)
        /// </summary>
        /// <value>The type of the contact entity.</value>
        public ContactEntityTypeIndicator ContactEntityType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the state of the contact associated with the activity
        /// </summary>
        /// <value>The contact state</value>
        public ContactStateIndicator? ContactState
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the primary email of the contact associated with the activity
        /// </summary>
        /// <value>The primary email</value>
        public string PrimaryEmail
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Id of the company the contact is associated with
        /// </summary>
        /// <value>The company id</value>
        public DomainId CompanyId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of the company the contact is associated with
        /// </summary>
        /// <value>The name of the company.</value>
        public string CompanyName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the contact state of the company the contact is associated with
        /// </summary>
        /// <value>The state of the company contact</value>
        public ContactStateIndicator? CompanyContactState
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the date the associated contact was added to the activity.
        /// </summary>
        /// <value>The contact added to activity date.</value>
        public DateTime? ContactAddedToActivityDateTime
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the contact.
        /// </summary>
        /// <value>The contact.</value>
        public Contact Contact
        {
            get;
            set;
        }
    }
}
