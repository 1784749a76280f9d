/*
 * Holds the settings of a user's contact collection as a ContactList: account, server, collection
 * and source identifiers in the contact management system, default contact and per-field
 * visibility, a default for receiving firm contact updates, and the names of four additional
 * fields.
 */
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;

namespace ZalsaRen.InterAction.API.DotNet.Domain.ContactLists
{
    public class UserCollection : ContactList
    {
        /// <summary>
        /// Every property here has an internal setter, so this assembly fills in the values and
        /// other callers can only read them.
        /// </summary>
        public string ContactManagementSystemAccountName { get; internal set; }
        public string ContactManagementSystemServerName { get; internal set; }
        public string ContactManagementSystemCollectionId { get; internal set; }
        public string ContactManagementSystemCollectionSourceId { get; internal set; }
        public ContactVisibilityIndicator DefaultContactVisibilityIndicator { get; internal set; }
        public bool DefaultRecieveFirmContactUpdates { get; internal set; }
        public IList<FieldVisibilityItem> DefaultUserFieldVisibility { get; internal set; }
        public string AdditionalField1Name { get; internal set; }
        public string AdditionalField2Name { get; internal set; }
        public string AdditionalField3Name { get; internal set; }
        public string AdditionalField4Name { get; internal set; }
    }
}
