using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain.AdditionalFields;
using ZalsaRen.InterAction.API.DotNet.Domain.Notes;
using ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Contacts
{
    /// <summary>
    /// Abstract base class representing a company or person in the InterAction system.
    /// </summary>
    public abstract class Contact : DomainObject, IModificationInfo
    {
        #region Constructors and Finalizers

        /// <summary>
        /// Initializes a new instance of the Contact class.
        /// </summary>
        protected Contact()
        {
            // Every child list is given this contact as its owner, so that edits to the children
            // can be found through the Internal lists when IsUpdateNeeded runs.
            m_phones = new PhoneList(this);
            m_electronicAddresses = new ElectronicAddressList(this);
            m_addresses = new AddressList(this);
            m_additionalFields = new DomainObjectList<ContactAdditionalField>(new AdditionalFieldPopulator(this));
            m_notes = new DomainObjectList<Note>(new NotesPopulator(this));
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>The ID.</value>
        public override DomainId Id
        {
            get
            {
                return m_id;
            }
            set
            {
                // Setting an Id turns the contact into a ghost, so properties that call
                // HandleGhost can later load their values by that Id. The scope is worked out from
                // the Id class: a FirmContact Id gives Firm scope, and any other class gives User
                // scope.
                MarkGhost();
                // If value is null, this line throws a NullReferenceException before anything is
                // stored.
                if (value.ClassType == DomainId.DomainIdClassType.FirmContact)
                {
                    UserFirmScope = UserFirmScopeIndicator.Firm;
                }
                else
                {
                    UserFirmScope = UserFirmScopeIndicator.User;
                }
                m_id = value;
            }
        }

        /// <summary>
        /// Gets the phones of the contact.
        /// </summary>
        public PhoneList Phones
        {
            get
            {
                return m_phones;
            }
        }

        internal global::System.Collections.Generic.IList<Phone> InternalPhones
        {
            get
            {
                return m_phones.InternalLazyList.InternalList;
            }
        }

        /// <summary>
        /// Gets the electronic addresses of the contact.
        /// </summary>
        public ElectronicAddressList ElectronicAddresses
        {
            get
            {
                return m_electronicAddresses;
            }
        }

        internal global::System.Collections.Generic.IList<ElectronicAddress> InternalElectronicAddresses
        {
            get
            {
                return m_electronicAddresses.InternalLazyList.InternalList;
            }
        }

        /// <summary>
        /// Gets the addresses of the contact.
        /// </summary>
        public AddressList Addresses
        {
            get
            {
                return m_addresses;
            }
        }

        ///<summary>
        /// Gets the UserFirmScopeIndicator for the contact.
        ///</summary>
        public UserFirmScopeIndicator? UserFirmScope
        {
            get
            {
                return m_userFirmScope;
            }
            internal set
            {
                // A contact must have exactly one scope. UserAndFirm is rejected before the value
                // is stored or tracked.
                if (value == UserFirmScopeIndicator.UserAndFirm)
                {
                    throw new DotNetAPIException( ErrorCode.DotNetCannotSetContactToFirmAndUserScope);
                }

                this.SetValue("UserFirmScope", ref m_userFirmScope, value);
            }
        }

        /// <summary>
        /// Gets value indicating if contact is a person
        /// </summary>
        public bool IsPerson
        {
            get
            {
                if (this is Person)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Gets value indicating if contact is a company.
        /// </summary>
        public bool IsCompany
        {
            get
            {
                if (this is Company)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Gets value indicating if contact is unknown.
        /// </summary>
        public bool IsUnknown
        {
            get
            {
                if (this is UnknownContact)
                {
                    return true;
                }
                return false;
            }
        }

        internal global::System.Collections.Generic.IList<Address> InternalAddresses
        {
            get
            {
                return m_addresses.InternalLazyList.InternalList;
            }
        }

        /// <summary>
        /// Gets the notes.
        /// </summary>
        /// <value>The notes.</value>
        public global::System.Collections.Generic.IList<Note> Notes
        {
            get
            {
                return m_notes;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this contact has notes.
        /// </summary>
        /// <value>
        /// <c>True</c> if this contact has notes, otherwise <c>false</c>.</value>
        public bool? HasNotes
        {
            get
            {
                // HandleGhost runs first so that a contact known only by its Id can load its state
                // before the flag is returned. DisplayName follows the same pattern.
                HandleGhost();
                return m_hasNotes;
            }
            internal set
            {
                m_hasNotes = value;
            }
        }

        internal global::System.Collections.Generic.IList<Note> InternalNotes
        {
            get
            {
                return m_notes.InternalLazyList.InternalList;
            }
        }


        /// <summary>
        /// Gets the additional fields of the contact.
        /// </summary>
        public global::System.Collections.Generic.IList<ContactAdditionalField> AdditionalFields
        {
            get
            {
                return m_additionalFields;
            }            
        }

        internal global::System.Collections.Generic.IList<ContactAdditionalField> InternalAdditionalFields
        {
            get
            {
                return m_additionalFields.InternalLazyList.InternalList;
            }
        }

        /// <summary>
        /// Gets the alternate contact records for languages other than the language of the current contact.
        /// </summary>
        public ReadOnlyCollection<Contact> AlternateLanguageVersions
        {
            get
            {
                // The result is null, not an empty collection, when no alternate language versions
                // have been set.
                if (InternalAlternateLanguageVersions != null)
                {
                    return InternalAlternateLanguageVersions.AsReadOnly();
                }
                return null;
            }

        }

        internal List<Contact> InternalAlternateLanguageVersions
        {
            get;
            set;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            // Return an empty string instead of null so it won't throw an exception 
            // when adding to a displayed ListItem string.
            return DisplayName ?? string.Empty;
        }

        #endregion

        #region Public Methods

        internal ContactContext Context
        {
            get
            {
                if (m_contactContext == null)
                {
                    // When no context is set, one is created on first read with no folder, which
                    // makes it global, and with default return options.
                    m_contactContext = new ContactContext(null, new ContactReturnOptionsData());
                }
                return m_contactContext;
            }
            set
            {
                m_contactContext = value;
            }
        }
       
        internal class ContactContext
        {
            static internal readonly string ApeContextNone = "None";
            internal ContactContext(DomainId folderContextId, ContactReturnOptionsData serverContactReturnOptions)
            {
                if (folderContextId != null)
                {
                    FolderId = folderContextId;
                }
                if (serverContactReturnOptions != null)
                {
                    ReturnOptions = serverContactReturnOptions;
                }
            }

            internal DomainId FolderId { get; set; }
            internal ContactReturnOptionsData ReturnOptions { get; set; }

            internal bool SearchAllFolders { get; set; }

            public ContactSearchCriteriaData RebuildCriteria()
            {
                ContactSearchCriteriaData criteria = new ContactSearchCriteriaData();

                return criteria;
            }

            internal bool IsGlobalContext
            {
                get
                {
                    // The context is global only when there is no folder Id.
                    if (FolderId != null)
                        return false;
                    return true;
                }
            }
        }

        /// <summary>
        /// Gets the user contact information for this contact if the contact is in a user scope.
        /// </summary>
        /// <value>
        /// The user contact information for contact.
        /// </value>
        public UserContactInformation UserContactInformation
        {
            get
            {
                // The scope information is created when the contact has no Id yet, or when its Id
                // is a UserContact Id. For a contact with any other Id the result stays null.
                // FirmContactInformation works the same way with FirmContact Ids.
                if (m_userContactInformation == null && this.Id == null)
                    m_userContactInformation = new UserContactInformation(this);
                else if (m_userContactInformation == null && this.Id != null && this.Id.ClassType == DomainId.DomainIdClassType.UserContact)
                    m_userContactInformation = new UserContactInformation(this);

                return m_userContactInformation;
            }
        }

        /// <summary>
        /// Gets the firm contact information for this contact if the contact is in a firm scope.
        /// </summary>
        /// <value>
        /// The firm contact information.
        /// </value>
        public FirmContactInformation FirmContactInformation
        {
            get
            {
                if (m_firmContactInformation == null && this.Id == null)
                    m_firmContactInformation = new FirmContactInformation(this);
                else if (m_firmContactInformation == null && this.Id != null && this.Id.ClassType == DomainId.DomainIdClassType.FirmContact)
                    m_firmContactInformation = new FirmContactInformation(this);

                return m_firmContactInformation;
            }
        }

        #endregion

        /// <summary>
        /// Determines whether this instance has any pending updates to the contact and its sub objects.
        /// </summary>
        /// <returns>
        /// <c>True</c> if this instance has any pending updates; otherwise <c>false</c>.
        /// </returns>
        public override bool IsUpdateNeeded()
        {
            // Any change to the contact itself or to a child sets PendingAction to Update. A
            // pending firm "knows" relationship only sets the return flag and does not change
            // PendingAction.
            bool flagChanged = false;
            if (base.IsUpdateNeeded())
            {
                PendingAction = UpdateActionIndicator.Update;
            }

            foreach (Address address in this.InternalAddresses)
            {
                if (address.IsUpdateNeeded())
                {
                    this.PendingAction = UpdateActionIndicator.Update;
                }
            }

            foreach (Phone phone in this.InternalPhones)
            {
                if (phone.IsUpdateNeeded())
                {
                    this.PendingAction = UpdateActionIndicator.Update;
                }
            }

            foreach (ElectronicAddress electronicAddress in this.InternalElectronicAddresses)
            {
                if (electronicAddress.IsUpdateNeeded())
                {
                    this.PendingAction = UpdateActionIndicator.Update;
                }
            }


            foreach (AdditionalField additionalField in this.InternalAdditionalFields)
            {
                if (additionalField.IsUpdateNeeded())
                {
                    this.PendingAction = UpdateActionIndicator.Update;
                }
            }

            foreach (Note note in this.InternalNotes)
            {
                if (note.IsUpdateNeeded())
                {
                    this.PendingAction = UpdateActionIndicator.Update;
                }
            }


            // This reads FirmContactInformation.MyKnowsRelationship without a null check. It
            // depends on firm scope coming from a null or FirmContact Id, which is when
            // FirmContactInformation is created.
            if (UserFirmScope == UserFirmScopeIndicator.Firm && this.FirmContactInformation.MyKnowsRelationship.PendingAction != UpdateActionIndicator.Noop)
                flagChanged = true;

            if (UserFirmScope == UserFirmScopeIndicator.User)
            {
                if (this.UserContactInformation.UserContactHelper.PendingAction == UpdateActionIndicator.Update)
                    PendingAction = UpdateActionIndicator.Update;

                if (UserContactInformation.OtherAddress != null && UserContactInformation.OtherAddress.PendingAction == UpdateActionIndicator.Update)
                    PendingAction = UpdateActionIndicator.Update;
            }

            // FirmContactInformation is null for user-scoped contacts whose Id is set, so the
            // flags are checked only when that information exists.
            if (this.FirmContactInformation != null)
            {
                foreach (Flag flag in this.FirmContactInformation.Flags)
                {
                    if (flag.IsUpdateNeeded())
                    {
                        this.PendingAction = UpdateActionIndicator.Update;
                    }
                }
            }

            // The result is true when PendingAction is Update, either from this call or already
            // set before it. Otherwise it is the firm relationship flag.
            return PendingAction == UpdateActionIndicator.Update ? true : flagChanged;
        }

        /// <summary>
        /// Only the pending state of the addresses, phones and electronic addresses is reset here.
        /// Notes and additional fields keep theirs.
        /// </summary>
        internal override void ResetPendingAction()
        {
            base.ResetPendingAction();
            Addresses.ResetPendingAction();
            Phones.ResetPendingAction();
            ElectronicAddresses.ResetPendingAction();
        }

        /// <summary>
        /// The lists are replaced with new ones tied to this contact instead of being emptied, so
        /// existing references to the old lists no longer reach the contact. Notes are left in
        /// place.
        /// </summary>
        internal void ClearChildObjectLists()
        {
            m_phones = new PhoneList(this);
            m_electronicAddresses = new ElectronicAddressList(this);
            m_addresses = new AddressList(this);
            m_additionalFields = new DomainObjectList<ContactAdditionalField>(new AdditionalFieldPopulator(this));
        }

        #region Public Properties 2

        /// <summary>
        /// Gets the create information.
        /// </summary>
        /// <value>The Create Information.</value>
        public ModificationInfo Created
        {
            get { return GetCreatedInfo(); }
            internal set { SetCreatedInfo(value); }
        }

        /// <summary>
        /// Gets the last modification information.
        /// </summary>
        /// <value>The Last Modified information.</value>
        public ModificationInfo LastModified
        {
            get { return GetLastModifiedInfo(); }
            internal set { SetLastModifiedInfo(value); }
        }

        /// <summary>
        /// Gets company name.
        /// </summary>        
        /// <value>The company name.</value>
        public virtual string CompanyName
        {
            get
            {
                return m_companyName;
            }
            set
            {
                this.SetValue("CompanyName", ref m_companyName, value);
            }
        }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        /// <value>The display name.</value>
        public string DisplayName
        {
            get
            {
                HandleGhost();
                return m_displayName;
            }
            internal set
            {
                m_displayName = value;
            }
        }

        /// <summary>
        /// The contact state indicator.
        /// </summary>
        /// <value>The contact state indicator.</value>
        public ContactState ContactState
        {
            get { return m_contactState; }
            internal set { m_contactState = value; }
        }


        /// <summary>
        /// Gets the specific locale that applies to this contact
        /// </summary>
        /// <value>The locale specific to this entity.</value>
        public Locale Locale
        {
            get { return m_locale; }

            set
            {
                this.SetValue("Locale", ref m_locale, value);
            }

        }

        /// <summary>
        /// Gets the parent that owns this contact
        /// </summary>
        /// <value>The parent those owns this contact.</value>
        public DomainId ParentId
        {
            get { return m_parentId; }
            internal set
            {
                this.SetValue("ParentId", ref m_parentId, value);
            }
        }

        

        #endregion Public Properties 2

        #region Private Members

        private UserContactInformation m_userContactInformation;
        private FirmContactInformation m_firmContactInformation;

        internal String m_companyName;
        private ContactContext m_contactContext;
        private DomainId m_id;

        private PhoneList m_phones;
        private ElectronicAddressList m_electronicAddresses;
        private AddressList m_addresses;
        private DomainObjectList<ContactAdditionalField> m_additionalFields;
        private DomainObjectList<Note>m_notes;
        private bool? m_hasNotes;

        internal ContactState m_contactState;
        private string m_displayName;
        private Locale m_locale;
        private DomainId m_parentId;
        private UserFirmScopeIndicator? m_userFirmScope;
        #endregion Private Members

        /// <summary>
        /// Loading additional fields always gives an empty list, so this contact never fetches
        /// additional fields through this populator.
        /// </summary>
        private class AdditionalFieldPopulator : LazyList<ContactAdditionalField>.AbstractPopulator
        {
            public AdditionalFieldPopulator(Contact parent) : base(parent)
            {
            }

            public override IList<ContactAdditionalField> Items
            {
                get
                {
                    return new List<ContactAdditionalField>();
                }
            }
            
        }


    }

    /// <summary>
    /// This is an immutable state value with a tooltip and a sort order. Only code in this assembly
    /// can create one.
    /// </summary>
    public class ContactState
    {
        private ContactStateIndicator m_value;
        private string m_toolTip;
        private int m_sortOrder;

        internal ContactState(ContactStateIndicator Value, string ToolTip, int SortOrder)
        {
            m_value = Value;
            m_toolTip = ToolTip;
            m_sortOrder = SortOrder;
        }


        public ContactStateIndicator Value
        {
            get { return m_value; }
        }

        /// <summary>
        /// Gets the tooltip string for this contact state.
        /// </summary>
        public string ToolTip
        {
            get { return m_toolTip; }
        }

        /// <summary>
        /// Gets the sort order.
        /// </summary>
        public int SortOrder
        {
            get { return m_sortOrder; }
        }
      
    }
}
