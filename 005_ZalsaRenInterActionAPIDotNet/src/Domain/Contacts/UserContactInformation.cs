using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses;
using ZalsaRen.InterAction.API.DotNet.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.Transport;
using System;
using System.Collections.Generic;
using System.Linq;
using Enumeration = ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Contacts
{
    /// <summary>
    /// Facade over the user's private details for one contact. Every property below forwards to a
    /// UserContactHelper built from that contact, so this class holds no field state of its own.
    /// </summary>
    public class UserContactInformation : UpdateableObject
    {
        internal UserContactHelper m_userContactHelper;
        //----------------------------------------------------------------
        public UserContactInformation(Contact contact)
        {
            // Created once per instance. All getters and setters dereference it, so it must never
            // be replaced with null.
            m_userContactHelper = new UserContactHelper(contact);

        }//ctor
        //----------------------------------------------------------------
        /// <summary>
        /// When created for a contact that came down in the context of a Firm contact (e.g. Find Coworker or Related Contacts (Standard Template))
        /// this property will contain the associated Firm contact.
        /// </summary>
        public Contact AssociatedFirmContact
        {
            get
            {
                return m_userContactHelper.getAssociatedFirmContact();
            }
            
            // Only the library assigns the associated firm contact. Callers that need a firm
            // outside the returned context use FirmCompanyId instead.
            internal set
            {
                m_userContactHelper.setAssociatedFirmContact(value);
            }
        }//property AssociatedFirmContact

        /// <summary>
        /// The identifier of an associated firm contact's internal AssociatedFirmContact relationship
        /// </summary>
        public DomainId AssociatedFirmContactId { get; internal set; }

        /// <summary>
        /// This is the ID of the firm contact that company (firm) this person works for. Normally the
        /// firm is inferred from the associated firm contact. However, if no record is returned for the 
        /// FirmContactId, this property can be used to support the scenario of a person working for a firm 
        /// contact that was not returned in the context (giving you more control). If both this setting
        /// and a 'AssociatedFirmContact' are provided they should agree.
        /// </summary>
        public DomainId FirmCompanyId { get; set; }

        /// <summary>
        /// When getting a User Contact, this field will be populated with the name of the company the person works for. If
        /// they work for a firm (company) that is also a contact, these properties will align with the  AssociatedFirmContact
        /// properties, so often this isnt that useful. If a FirmCompanyId is set, this may show a different name.
        /// </summary>
        public String FirmCompanyName { get; internal set; }

        /// <summary>
        /// Used together with FirmCompanyName and FirmCompanyId, this will return the name of the company that the person works for.
        /// If they work for a firm (company) that is also a contact, these properties will align with the  AssociatedFirmContact
        /// properties.
        /// </summary>
        public String FirmCompanyAlsoKnownAs { get; internal set; }

        /// <summary>
        /// Used in conjunction with FirmCompanyName and FirmCompanyAlsoKnownAs properties, when
        /// the firm contact is on a non-company contact, this property will clearly state if the company
        /// name matches the user's company (true indicates a match, false indicates no match) so that the UI
        /// only displays the FirmCompanyName and FirmCompanyAlsoKnownAs when they're useful data.
        /// </summary>
        public Boolean? FirmCompanyMatchesUserCompany { get; internal set; }

        /// <summary>
        /// This is a quick-check for the presence of a FieldVisibilityItems entry, so the client doesn't have to
        /// iterate through the list.
        /// </summary>
        /// <param name="field"></param>
        /// <returns>True if the FieldVisibilityItem FieldName is equal to the passed field name and the Visibility
        /// is set to Confidential</returns>
        public Boolean IsConfidentialFlagSet(UserContactVisibleField field)
        {
            // Delegates to the helper and does not scan FieldVisibilityItems here. The result
            // depends only on the helper's stored visibility entries.
            return m_userContactHelper.IsFieldVisibilityItemSet(field);
        }//IsConfidentialFlagSet

        /// <summary>
        /// A list of entries indicating the visiblity  (private/confidential/public) 
        /// value of a Users contact's contact information.
        /// </summary>
        public IList<FieldVisibilityItem> FieldVisibilityItems
        {
            get
            {
                return m_userContactHelper.getFieldVisibilityItems();
            }
            // Visibility entries come from the server and cannot be set by callers. Callers change
            // confidentiality through the Is...Confidential flags instead.
            internal set
            {
                m_userContactHelper.setFieldVisibilityItems(value);
            }
        }
        public IList<ContactCategory> Categories
        {
            get
            {
                return m_userContactHelper.getCategories();
            }
            set
            {
                m_userContactHelper.setCategories(value);
            }
        }
        public String ContactManagementSystemId
        {
            get
            {
                return m_userContactHelper.getContactManagementSystemId();
            }
            set
            {
                m_userContactHelper.setContactManagementSystemId(value);
            }
        }
        public String ContactManagementSystemSourceId
        {
            get
            {
                return m_userContactHelper.getContactManagementSystemSourceId();
            }
            set
            {
                m_userContactHelper.setContactManagementSystemSourceId(value);
            }
        }

        /// <summary>
        /// Internal access to the helper, so other domain code can reach the same state this facade
        /// reads and writes.
        /// </summary>
        internal UserContactHelper UserContactHelper
        {
            get
            {
                return m_userContactHelper;
            }
        }
        /// <summary>
        /// Unlike AssociatedFirmContact, this reads through a separate helper accessor meant for
        /// library use. Keep the two paths distinct when changing either one.
        /// </summary>
        internal Contact InternalAssociatedFirmContact
        {
            get
            {
                return m_userContactHelper.getInternalAssociatedFirmContact();
            }
        }
        public String Note
        {
            get
            {
                return m_userContactHelper.getNote();
            }
            set
            {
                m_userContactHelper.setNote(value);
            }
        }

        /// <summary>
        /// User-specific status for this contact. It is kept apart from the shared contact record.
        /// </summary>
        public UserContactStatus ContactStatus
        {
            get
            {
                return m_userContactHelper.getContactStatus();
            }
            set
            {
                m_userContactHelper.setContactStatus(value);
            }
        }

        public ContactVisibilityValues ContactVisibility
        {
            get
            {
                return m_userContactHelper.getContactVisibility();
            }
            set
            {
                m_userContactHelper.setContactVisibility(value);
            }
        }

        public Address OtherAddress
        {
            get
            {
                return m_userContactHelper.getOtherAddress();
            }
            set
            {
                m_userContactHelper.setOtherAddress(value);
            }
        }

        public Phone OtherPhone
        {
            get
            {
                return m_userContactHelper.getOtherPhone();
            }
            set
            {
                m_userContactHelper.setOtherPhone(value);
            }
        }

        public ElectronicAddress OtherEmail
        {
            get
            {
                return m_userContactHelper.getOtherEmail();
            }
            set
            {
                m_userContactHelper.setOtherEmail(value);
            }
        }

        /// <summary>
        /// The Is...Confidential flags below each mark one piece of contact information as
        /// confidential for this user. Each flag is stored in the helper, one per field.
        /// </summary>
        public bool IsGoesByConfidential
        {
            get
            {
                return m_userContactHelper.getIsGoesByConfidential();
            }
            set
            {
                m_userContactHelper.setIsGoesByConfidential(value);
            }
        }

        public bool IsDepartmentConfidential
        {
            get
            {
                return m_userContactHelper.getIsDepartmentConfidential();
            }
            set
            {
                m_userContactHelper.setIsDepartmentConfidential(value);
            }
        }

        public bool IsAssistantConfidential
        {
            get
            {
                return m_userContactHelper.getIsAssistantConfidential();
            }
            set
            {
                m_userContactHelper.setIsAssistantConfidential(value);
            }
        }

        public bool IsBusinessAddressConfidential
        {
            get
            {
                return m_userContactHelper.getIsBusinessAddressConfidential();
            }
            set
            {
                m_userContactHelper.setIsBusinessAddressConfidential(value);
            }
        }

        public bool IsHomeAddressConfidential
        {
            get
            {
                return m_userContactHelper.getIsHomeAddressConfidential();
            }
            set
            {
                m_userContactHelper.setIsHomeAddressConfidential(value);
            }
        }

        public bool IsBusinessPhoneNumberConfidential
        {
            get
            {
                return m_userContactHelper.getIsBusinessPhoneNumberConfidential();
            }
            set
            {
                m_userContactHelper.setIsBusinessPhoneNumberConfidential(value);
            }
        }

        public bool IsBusiness2PhoneNumberConfidential
        {
            get
            {
                return m_userContactHelper.getIsBusiness2PhoneNumberConfidential();
            }
            set
            {
                m_userContactHelper.setIsBusiness2PhoneNumberConfidential(value);
            }
        }

        public bool IsBusinessFaxNumberConfidential
        {
            get
            {
                return m_userContactHelper.getIsBusinessFaxNumberConfidential();
            }
            set
            {
                m_userContactHelper.setIsBusinessFaxNumberConfidential(value);
            }
        }

        public bool IsMobilePhoneConfidential
        {
            get
            {
                return m_userContactHelper.getIsMobilePhoneConfidential();
            }
            set
            {
                m_userContactHelper.setIsMobilePhoneConfidential(value);
            }
        }

        public bool IsPagerNumberConfidential
        {
            get
            {
                return m_userContactHelper.getIsPagerNumberConfidential();
            }
            set
            {
                m_userContactHelper.setIsPagerNumberConfidential(value);
            }
        }
        public bool IsAssistantPhoneConfidential
        {
            get
            {
                return m_userContactHelper.getIsAssistantPhoneConfidential();
            }
            set
            {
                m_userContactHelper.setIsAssistantPhoneConfidential(value);
            }
        }
        public bool IsHomePhoneConfidential
        {
            get
            {
                return m_userContactHelper.getIsHomePhoneConfidential();
            }
            set
            {
                m_userContactHelper.setIsHomePhoneConfidential(value);
            }
        }

        public bool IsHomeFaxConfidential
        {
            get
            {
                return m_userContactHelper.getIsHomeFaxConfidential();
            }
            set
            {
                m_userContactHelper.setIsHomeFaxConfidential(value);
            }
        }

        public bool IsBusinessElectronicAddressConfidential
        {
            get
            {
                return m_userContactHelper.getIsBusinessElectronicAddressConfidential();
            }
            set
            {
                m_userContactHelper.setIsBusinessElectronicAddressConfidential(value);
            }
        }

        public bool IsHomeElectronicAddressConfidential
        {
            get
            {
                return m_userContactHelper.getIsHomeElectronicAddressConfidential();
            }
            set
            {
                m_userContactHelper.setIsHomeElectronicAddressConfidential(value);
            }
        }

        public bool IsBusinessWebSiteConfidential
        {
            get
            {
                return m_userContactHelper.getIsBusinessWebSiteConfidential();
            }
            set
            {
                m_userContactHelper.setIsBusinessWebSiteConfidential(value);
            }
        }

        /// <summary>
        /// Nullable, so null means no preference was given, as distinct from true or false.
        /// </summary>
        public bool? ReceiveFirmContactUpdates
        {
            get
            {
                return m_userContactHelper.getReceiveFirmContactUpdates();
            }
            set
            {
                m_userContactHelper.setReceiveFirmContactUpdates(value);
            }
        }
    }
}
