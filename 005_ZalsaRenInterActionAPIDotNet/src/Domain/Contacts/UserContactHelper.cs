/*
 * Keeps the user-contact-only state of a Contact: status, visibility, note, the "other" address,
 * phone and e-mail, categories, contact management system ids, per-field confidentiality and the
 * associated firm contact. Simple values sit in private fields, and every setter also marks the
 * helper's PendingAction as Updated. Confidentiality is stored as a list of FieldVisibilityItem
 * entries keyed by the enum name, where confidential means an entry with Visible set to false. The
 * associated firm contact lives in a LazyList whose populator runs a contact search on the
 * parent's connection and keeps the result only when it is a single firm contact.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses;
using ZalsaRen.InterAction.API.DotNet.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Manager;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using Interface.Foundation.Common;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Contacts
{
    /// <summary>
    /// Inherits PendingAction from UpdateableObject; each set method in this class assigns Updated
    /// to it whether or not the new value differs from the old one.
    /// </summary>
    internal class UserContactHelper : UpdateableObject
    {
        #region PermissionFields

        /// <summary>
        /// Read-only view over m_fieldVisibilityItemsInternal, built on first use. If
        /// setFieldVisibilityItems later replaces the internal list, this view is rebuilt on the
        /// next use.
        /// </summary>
        private ReadOnlyCollection<FieldVisibilityItem> m_fieldVisibilityItems;
        /// <summary>
        /// Backing list for field visibility. It stays null until InternalFieldVisibilityItems is
        /// read, AddFieldVisibilityItemToList runs or setFieldVisibilityItems assigns it, and it is
        /// the only place the confidentiality getters read from.
        /// </summary>
        private IList<FieldVisibilityItem> m_fieldVisibilityItemsInternal;
        #endregion

        #region PrivateFields

        /// <summary>
        /// These fields are returned exactly as last set; until then they hold their type defaults
        /// (null for the reference types, the default enum value for the two enums).
        /// </summary>
        private UserContactStatus m_contactStatus;
        private ContactVisibilityValues m_contactVisibility;
        private string m_note;
        private Address m_otherAddress;
        private Phone m_otherPhone;
        private ElectronicAddress m_otherEmail;

        //based on IA constraints only one associated firm contact should ever be in this list
        private LazyList<Contact> m_associatedFirmContact;

        /// <summary>
        /// These flags are overwritten from the visibility list on every getter call before being
        /// returned, so what a getter reports always comes from the list, not from an earlier
        /// setter's stored value.
        /// </summary>
        private bool m_isGoesByConfidential;
        private bool m_isDepartmentConfidential;
        private bool m_isAssistantConfidential;
        private bool m_isBusinessAddressConfidential;
        private bool m_isHomeAddressConfidential;
        private bool m_isBusinessPhoneNumberConfidential;
        private bool m_isBusiness2PhoneNumberConfidential;
        private bool m_isBusinessFaxNumberConfidential;
        private bool m_isMobilePhoneConfidential;
        private bool m_isPagerNumberConfidential;
        private bool m_isAssistantPhoneConfidential;
        private bool m_isHomePhoneConfidential;
        private bool m_isHomeFaxConfidential;
        private bool m_isBusinessElectronicAddressConfidential;
        private bool m_isHomeElectronicAddressConfidential;
        private bool m_isBusinessWebSiteConfidential;

        /// <summary>
        /// Nullable, so three states (true, false, null) are stored and returned as passed.
        /// </summary>
        private bool? m_receiveFirmContactUpdates;

        /// <summary>
        /// Remains null until setCategories is called, so getCategories returns null for a helper
        /// that never had categories set.
        /// </summary>
        private IList<ContactCategory> m_categories;
        private string m_contactManagementSystemId;
        private string m_contactManagementSystemSourceId;
        #endregion

        #region Constructor

        /// <summary>
        /// Only the associated firm contact list is built here; the populator is bound to the
        /// owning contact so that a later lookup can use its Id and Connection. All other fields
        /// start at their defaults.
        /// </summary>
        internal UserContactHelper(Contact contact)
        {
            m_associatedFirmContact = new LazyList<Contact>(new AssociatedFirmContactPopulator(contact));
        }
        #endregion

        #region AssociatedFirmContact

        /// <summary>
        /// This method gets the firm contact that is associated with the user contact.  Note that more than one
        /// firm contact may be associated with the user contact.  This method will return only those contacts
        /// that are of class FirmContact.  If there is only one FirmContact in the internal list then that
        /// FirmContact will be returned.  Otherwise null will be returned.
        /// </summary>
        /// <returns></returns>
        internal Contact getAssociatedFirmContact()
        {
            // Yields a contact only when the list holds exactly one non-null entry: zero entries,
            // two entries, or one null entry all give null. This goes through the LazyList's own
            // Count and indexer, unlike getInternalAssociatedFirmContact, which reads InternalList
            // directly.
            return (m_associatedFirmContact.Count == 1 && m_associatedFirmContact[0] != null) ? m_associatedFirmContact[0] : null;
        }

        /// <summary>
        /// This method sets the associated firm contact.  Note that this method will 
        /// clear the internal list of associated companies and will add the passed
        /// in contact to the empty internal list.
        /// </summary>
        /// <param name="contact"></param>
        internal void setAssociatedFirmContact(Contact contact)
        {
            // Clearing first keeps the list at one entry so both getters, which require a count of
            // exactly 1, return the new contact. Passing null leaves a single null entry, and the
            // getters then return null. Unlike the other setters, this one does not touch
            // PendingAction.
            m_associatedFirmContact.InternalList.Clear();
            m_associatedFirmContact.InternalList.Add(contact);
        }

        /// <summary>
        /// This method gets the firm contact that is associated with the user contact.  Note that more than one
        /// firm contact may be associated with the user contact.  This method will return only those contacts
        /// that are of class FirmContact.  If there is only one FirmContact in the internal list then that
        /// FirmContact will be returned.  Otherwise null will be returned.
        /// 
        /// This method should only be used internally within this object ( and child objects as needed ).  It will
        /// not cause a refresh and/or re-load of the user contact asociated firm contact.  It will return what is 
        /// in the internal list of firm contacts but does not provide a means to a refresh or update ( load).
        /// </summary>
        /// <returns></returns>
        internal Contact getInternalAssociatedFirmContact()
        {
            // Same exactly-one, non-null rule as getAssociatedFirmContact, applied to InternalList
            // only.
            return (m_associatedFirmContact.InternalList.Count == 1 && m_associatedFirmContact.InternalList[0] != null) ? m_associatedFirmContact.InternalList[0] : null;
        }
        #endregion

        #region FieldVisibilityItems

        /// <summary>
        /// This method returns the user contact visibility information
        /// </summary>
        /// <returns></returns>
        internal IList<FieldVisibilityItem> getFieldVisibilityItems()
        {
            // The wrapper is built once and reused. ReadOnlyCollection wraps the list rather than
            // copying it, so items that AddFieldVisibilityItemToList appends later still appear
            // through the same wrapper.
            if (m_fieldVisibilityItems == null)
            {
                // Reading InternalFieldVisibilityItems creates an empty backing list if none
                // exists yet, so this never wraps null.
                m_fieldVisibilityItems = new ReadOnlyCollection<FieldVisibilityItem>(InternalFieldVisibilityItems);
            }
            return m_fieldVisibilityItems;
        }

        internal void setFieldVisibilityItems(IList<FieldVisibilityItem> value)
        {
            // Accepts null as well; the next read through InternalFieldVisibilityItems then
            // creates a fresh empty list.
            m_fieldVisibilityItemsInternal = value;    
            // Dropping the cached wrapper is required: without it, getFieldVisibilityItems would
            // keep returning a view over the replaced list.
            m_fieldVisibilityItems = null;
        }

        internal IList<FieldVisibilityItem> InternalFieldVisibilityItems
        {
            get
            {
                // Lazily creates the empty list, so every caller of this property, including the
                // confidentiality getters, sees a non-null list.
                if (m_fieldVisibilityItemsInternal == null)
                {
                    m_fieldVisibilityItemsInternal = CreateFieldVisibilityItems();
                }
                return m_fieldVisibilityItemsInternal;
            }
        }
        #endregion

        #region ContactStatus

        internal UserContactStatus getContactStatus()
        {
            return m_contactStatus;
        }

        internal void setContactStatus(UserContactStatus value)
        {
            m_contactStatus = value;
            // Marks the whole helper as changed; the same pattern follows every setter below.
            PendingAction = UpdateActionIndicator.Updated;
        }
        #endregion

        #region ContactVisibility

        internal ContactVisibilityValues getContactVisibility()
        {
            return m_contactVisibility;
        }

        internal void setContactVisibility(ContactVisibilityValues value)
        {
            m_contactVisibility = value;
            PendingAction = UpdateActionIndicator.Updated;
        }
        #endregion

        #region UserContactNote

        internal string getNote()
        {
            return m_note;
        }

        internal void setNote(string value)
        {
            m_note = value;
            PendingAction = UpdateActionIndicator.Updated;
        }
        #endregion

        #region Addresses_Phones_Email

        internal Address getOtherAddress()
        {
            return m_otherAddress;
        }

        internal void setOtherAddress(Address value)
        {
            m_otherAddress = value;
            PendingAction = UpdateActionIndicator.Updated;
        }

        internal Phone getOtherPhone()
        {
            return m_otherPhone;
        }

        internal void setOtherPhone(Phone value)
        {
            m_otherPhone = value;
            PendingAction = UpdateActionIndicator.Updated;
        }

        internal ElectronicAddress getOtherEmail()
        {
            return m_otherEmail;
        }

        internal void setOtherEmail(ElectronicAddress value)
        {
            m_otherEmail = value;
            PendingAction = UpdateActionIndicator.Updated;
        }
        #endregion

         #region FirmUpdates

        internal bool? getReceiveFirmContactUpdates()
        {
            return m_receiveFirmContactUpdates;
        }

        internal void setReceiveFirmContactUpdates(bool? value)
        {
            m_receiveFirmContactUpdates = value;
            PendingAction = UpdateActionIndicator.Updated;
        }
        #endregion

        #region FieldConfidentiality

        internal bool getIsGoesByConfidential()
        {
            // Confidential here means a Goesby item exists with Visible false; with no such item
            // the result is false. The value is recomputed from the list on each call.
            m_isGoesByConfidential = GetFieldVisiblityItemValue(UserContactVisibleField.Goesby);
            return m_isGoesByConfidential;
        }

        internal void setIsGoesByConfidential(bool value)
        {
            m_isGoesByConfidential = value;
	        // Stores the flag, then writes the inverse into the list: true gives Visible false.
	        // Every set...Confidential method below follows this same store, list update and
	        // PendingAction order.
	        AddFieldVisibilityItemToList(value, UserContactVisibleField.Goesby);
            PendingAction = UpdateActionIndicator.Updated;
        }

        internal bool getIsDepartmentConfidential()
        {
            m_isDepartmentConfidential = GetFieldVisiblityItemValue(UserContactVisibleField.Department);
            return m_isDepartmentConfidential;
        }

        internal void setIsDepartmentConfidential(bool value)
        {
            m_isDepartmentConfidential = value;
	        AddFieldVisibilityItemToList(value, UserContactVisibleField.Department);
            PendingAction = UpdateActionIndicator.Updated;
        }

        internal bool getIsAssistantConfidential()
        {
            // The assistant flag is keyed on the Secretary enum member, not a member named
            // Assistant.
            m_isAssistantConfidential = GetFieldVisiblityItemValue(UserContactVisibleField.Secretary);
            return m_isAssistantConfidential;
        }

        internal void setIsAssistantConfidential(bool value)
        {
            m_isAssistantConfidential = value;
	         AddFieldVisibilityItemToList(value, UserContactVisibleField.Secretary);
             PendingAction = UpdateActionIndicator.Updated;

        }

        internal bool getIsBusinessAddressConfidential()
        {
            m_isBusinessAddressConfidential = GetFieldVisiblityItemValue(UserContactVisibleField.BusinessAddress);
            return m_isBusinessAddressConfidential;
        }

        internal void setIsBusinessAddressConfidential(bool value)
        {
            m_isBusinessAddressConfidential = value;
	        AddFieldVisibilityItemToList(value, UserContactVisibleField.BusinessAddress);
                      PendingAction = UpdateActionIndicator.Updated;
        }

        internal bool getIsHomeAddressConfidential()
        {
            m_isHomeAddressConfidential = GetFieldVisiblityItemValue(UserContactVisibleField.HomeAddress);
            return m_isHomeAddressConfidential;
        }

        internal void setIsHomeAddressConfidential(bool value)
        {
            m_isHomeAddressConfidential = value;
	        AddFieldVisibilityItemToList(value, UserContactVisibleField.HomeAddress);
              PendingAction = UpdateActionIndicator.Updated;
        }

        internal bool getIsBusinessPhoneNumberConfidential()
        {
            m_isBusinessPhoneNumberConfidential = GetFieldVisiblityItemValue(UserContactVisibleField.BusinessPhoneNumber);
            return m_isBusinessPhoneNumberConfidential;
        }

        internal void setIsBusinessPhoneNumberConfidential(bool value)
        {
             m_isBusinessPhoneNumberConfidential = value;
             AddFieldVisibilityItemToList(value, UserContactVisibleField.BusinessPhoneNumber);
              PendingAction = UpdateActionIndicator.Updated;
        }

        internal bool getIsBusiness2PhoneNumberConfidential()
        {
            // Business2 is keyed on BusinessPhone2Number.
            m_isBusiness2PhoneNumberConfidential = GetFieldVisiblityItemValue(UserContactVisibleField.BusinessPhone2Number);
            return m_isBusiness2PhoneNumberConfidential;
        }

        internal void setIsBusiness2PhoneNumberConfidential(bool value)
        {
            m_isBusiness2PhoneNumberConfidential = value;
	        AddFieldVisibilityItemToList(value, UserContactVisibleField.BusinessPhone2Number);
              PendingAction = UpdateActionIndicator.Updated;
        }

        internal bool getIsBusinessFaxNumberConfidential()
        {
            m_isBusinessFaxNumberConfidential = GetFieldVisiblityItemValue(UserContactVisibleField.BusinessFax);
            return m_isBusinessFaxNumberConfidential;
        }

        internal void setIsBusinessFaxNumberConfidential(bool value)
        {
             m_isBusinessFaxNumberConfidential = value;
	         AddFieldVisibilityItemToList(value, UserContactVisibleField.BusinessFax);
              PendingAction = UpdateActionIndicator.Updated;
        }

        internal bool getIsMobilePhoneConfidential()
        {
            m_isMobilePhoneConfidential = GetFieldVisiblityItemValue(UserContactVisibleField.MobileNumber);
            return m_isMobilePhoneConfidential;
        }

        internal void setIsMobilePhoneConfidential(bool value)
        {
            m_isMobilePhoneConfidential = value;
	        AddFieldVisibilityItemToList(value, UserContactVisibleField.MobileNumber);
              PendingAction = UpdateActionIndicator.Updated;
        }

        internal bool getIsPagerNumberConfidential()
        {
            m_isPagerNumberConfidential = GetFieldVisiblityItemValue(UserContactVisibleField.PagerNumber);
            return m_isPagerNumberConfidential;
        }

        internal void setIsPagerNumberConfidential(bool value)
        {
             m_isPagerNumberConfidential = value;
	         AddFieldVisibilityItemToList(value, UserContactVisibleField.PagerNumber);
              PendingAction = UpdateActionIndicator.Updated;
        }

        internal bool getIsAssistantPhoneConfidential()
        {
            m_isAssistantPhoneConfidential = GetFieldVisiblityItemValue(UserContactVisibleField.AssistantPhone);
            return m_isAssistantPhoneConfidential;
        }

        internal void setIsAssistantPhoneConfidential(bool value)
        {
             m_isAssistantPhoneConfidential = value;
	         AddFieldVisibilityItemToList(value, UserContactVisibleField.AssistantPhone);
              PendingAction = UpdateActionIndicator.Updated;
        }

        internal bool getIsHomePhoneConfidential()
        {
            m_isHomePhoneConfidential = GetFieldVisiblityItemValue(UserContactVisibleField.HomePhone);
            return m_isHomePhoneConfidential;
        }

        internal void setIsHomePhoneConfidential(bool value)
        {
             m_isHomePhoneConfidential = value;
	         AddFieldVisibilityItemToList(value, UserContactVisibleField.HomePhone);
              PendingAction = UpdateActionIndicator.Updated;
        }

        internal bool getIsHomeFaxConfidential()
        {
            m_isHomeFaxConfidential = GetFieldVisiblityItemValue(UserContactVisibleField.HomeFax);
            return m_isHomeFaxConfidential;
        }

        internal void setIsHomeFaxConfidential(bool value)
        {
             m_isHomeFaxConfidential = value;
	         AddFieldVisibilityItemToList(value, UserContactVisibleField.HomeFax);
              PendingAction = UpdateActionIndicator.Updated;
        }

        internal bool getIsBusinessElectronicAddressConfidential()
        {
            // The electronic address flags map to the BusinessEmail and HomeEmail enum members.
            m_isBusinessElectronicAddressConfidential = GetFieldVisiblityItemValue(UserContactVisibleField.BusinessEmail);
            return m_isBusinessElectronicAddressConfidential;
        }

        internal void setIsBusinessElectronicAddressConfidential(bool value)
        {
              m_isBusinessElectronicAddressConfidential =value;
              AddFieldVisibilityItemToList(value, UserContactVisibleField.BusinessEmail);
               PendingAction = UpdateActionIndicator.Updated;
        }

        internal bool getIsHomeElectronicAddressConfidential()
        {
            m_isHomeElectronicAddressConfidential = GetFieldVisiblityItemValue(UserContactVisibleField.HomeEmail);
            return m_isHomeElectronicAddressConfidential;
        }

        internal void setIsHomeElectronicAddressConfidential(bool value)
        {
			m_isHomeElectronicAddressConfidential =value;
			AddFieldVisibilityItemToList(value, UserContactVisibleField.HomeEmail);
             PendingAction = UpdateActionIndicator.Updated;
        }

        internal bool getIsBusinessWebSiteConfidential()
        {
            
            m_isBusinessWebSiteConfidential = GetFieldVisiblityItemValue(UserContactVisibleField.BusinessWebSite);
            return m_isBusinessWebSiteConfidential;
          
        }

        internal void setIsBusinessWebSiteConfidential(bool value)
        {
			 m_isBusinessWebSiteConfidential =value;
             AddFieldVisibilityItemToList(value, UserContactVisibleField.BusinessWebSite);
              PendingAction = UpdateActionIndicator.Updated;
        }

        /// <summary>
        /// Creates or updates the visibility entry for one field so that its Visible value is the
        /// inverse of the confidentiality flag. An existing entry is marked Updated and a new one
        /// is marked Added. The enum name string is the lookup key.
        /// </summary>
        internal void AddFieldVisibilityItemToList(bool value, UserContactVisibleField field)
        {
	        // Reads the field directly instead of going through InternalFieldVisibilityItems, but
	        // the effect is the same: a missing list is replaced with an empty one before
	        // searching.
	        if (m_fieldVisibilityItemsInternal == null)
            {
	                m_fieldVisibilityItemsInternal = CreateFieldVisibilityItems();
	        }

	       bool item_existed = false;

	        foreach (FieldVisibilityItem item in m_fieldVisibilityItemsInternal)
                    {
		            // Matching is by enum name string. The break stops at the first match, so any
		            // later entries with the same name are left unchanged.
		            if (item.ItemName == field.ToString())
                        {
		                item_existed = true;
		                // Confidential true maps to Visible false, and false maps to Visible true.
		                if (value)
                            {
		                    item.Visible = false;
		                }
                        else
                        {
		                    item.Visible = true;
		                }
                        //set the fieldvisiblityobjects pending action stateto updated
                        item.PendingAction = UpdateActionIndicator.Updated;
		                break;
		            }
                }

	        // For example, setIsHomePhoneConfidential(true) on an empty list adds one item named
	        // "HomePhone" with Visible false and PendingAction Added. A later call with false
	        // finds that item, sets Visible true and changes its PendingAction to Updated.
	        if (!item_existed)
            {
                FieldVisibilityItem i = new FieldVisibilityItem();
		        i.ItemName = field.ToString();
		        // The identifier is the enum member's underlying integer value, while the name is
		        // its string form.
		        i.ItemIdentifier = System.Convert.ToInt32(field);
		        if (value)
                {
		            i.Visible = false;
		        }

                else
                {
		            i.Visible = true;
		        }
                //set the fieldvisiblityobjects pending action state to added
                i.PendingAction = UpdateActionIndicator.Added;
                // Appended to the same list that any existing read-only wrapper views, so
                // getFieldVisibilityItems shows the new item without being rebuilt.
                m_fieldVisibilityItemsInternal.Add(i);
	        }
     }

        /// <summary>
        /// This method creates an empty list of fieldvisibilityItems for visible fields
        /// </summary>
        /// <returns></returns>
        internal IList<FieldVisibilityItem> CreateFieldVisibilityItems()
        {
            // Returns a mutable List, which AddFieldVisibilityItemToList relies on when it calls
            // Add.
            IList<FieldVisibilityItem> fieldVisibilityItems = new List<FieldVisibilityItem>();
            return fieldVisibilityItems;
        }


        /// <summary>
        /// This method checks to see if the passed in UserContactVisibleField has a fieldvisiblityItem in the list
        /// return true if it exists
        ///        false otherwise
        /// </summary>
        /// <returns></returns>
        internal bool IsFieldVisibilityItemSet(UserContactVisibleField field)
        {
            // Checks existence by name only; an item counts as set whether its Visible is true or
            // false.
            var item = InternalFieldVisibilityItems.FirstOrDefault(i => (i.ItemName == field.ToString()));
            return (item != null);
        }

        /// <summary>
        /// this method returns the value of the field in the field visibility Item
        /// if the value of the item is visible , returns false
        ///                                     , true otherwise
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        internal bool GetFieldVisiblityItemValue(UserContactVisibleField field)
        {
            // The first item whose name matches decides the result. For example, a BusinessFax
            // item with Visible true gives false, with Visible false gives true, and with no
            // BusinessFax item at all the result is false.
            foreach (FieldVisibilityItem item in InternalFieldVisibilityItems)
            {
		        if (item.ItemName == field.ToString())
                {
		            if (item.Visible)
                    {
		                return false;
		            }
		            return true;
		        }
            }
            return false;
        }
        #endregion

        #region ContactManagementSystemId

        internal void setContactManagementSystemId(string value)
        {
            m_contactManagementSystemId = value;
            // Marks the helper Updated, as the other setters do.
            PendingAction = UpdateActionIndicator.Updated;
        }

        internal string getContactManagementSystemId()
        {
            return m_contactManagementSystemId;
        }
        #endregion


        #region ContactManagementSystemSourceId

        internal void setContactManagementSystemSourceId(string value)
        {
            m_contactManagementSystemSourceId = value;
            PendingAction = UpdateActionIndicator.Updated;
        }

        internal string getContactManagementSystemSourceId()
        {
            return m_contactManagementSystemSourceId;
        }
        #endregion

        #region Categories

        internal void setCategories(IList<ContactCategory> categories)
        {
           
            // Stores a read-only copy, so later changes to the caller's list are not seen, and Add
            // on the list returned by getCategories throws NotSupportedException. A null argument
            // makes ToList throw ArgumentNullException before PendingAction is changed.
            m_categories = categories.ToList().AsReadOnly();
            PendingAction = UpdateActionIndicator.Updated;
        }

        /// <summary>
        /// Retrieves the Categories
        /// </summary>
        /// <returns></returns>
        internal IList<ContactCategory> getCategories()
        {
            // Returns the read-only copy made by setCategories, or null if it was never called.
            return m_categories;
        }
        #endregion

        #region AssociatedFirmContactPopulator Class
        /// <summary>
        /// This class populates the associated firm contact of a user contact.
        /// </summary>
        private class AssociatedFirmContactPopulator : LazyList<Contact>.AbstractPopulator
        {
            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="parent"></param>
            public AssociatedFirmContactPopulator(Contact parent)
                : base(parent) { }

            /// <summary>
            /// Items
            /// </summary>
            public override IList<Contact> Items
            {
                get
                {
                    // Without an Id or a Connection on the parent, no search runs and the list is
                    // populated empty.
                    if (Parent.Id != null && Parent.Connection != null)
                    {
                        ContactManager contactManager = Parent.Connection.Contacts;
                        // Searches for the parent's own Id across both firm and user contacts.
                        ContactSearchCriteria searchCriteria = new ContactSearchCriteria
                                                               {
                                                                   Id = Parent.Id,
                                                                   ContactSearchType = ContactSearchType.FirmContactsAndUserContacts
                                                               };

                        // The return options ask for the firm contact preference, and a single
                        // standard-paging page context is passed.
                        IList<Contact> contacts = contactManager.FindContacts(searchCriteria, new ContactReturnOptions{UserFirmPreference = UserFirmPreferenceIndicator.FirmContacts}, new PageContext(PagingMode.StandardPaging));

                        // The result is kept only when exactly one contact comes back and its Id
                        // class type is FirmContact. Any other outcome, such as a single user
                        // contact or two matches, yields an empty list, and
                        // getAssociatedFirmContact then returns null.
                        return (contacts.Count == 1 && contacts[0].Id.ClassType == DomainId.DomainIdClassType.FirmContact) ? contacts : new List<Contact>();
                    }
                    // Same empty result as an unusable search, so the caller cannot tell "no
                    // parent id or connection" apart from "no single firm contact found".
                    return new List<Contact>();
                }
            }
        }
        #endregion
    }
}
