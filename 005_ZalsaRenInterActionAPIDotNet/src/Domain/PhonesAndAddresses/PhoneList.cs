namespace ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses
{
    using System.Collections.Generic;
    using System.Linq;
    using Interface.Foundation.Common;
    using ZalsaRen.InterAction.API.Common.Enumeration;
    using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
    using ZalsaRen.InterAction.API.DotNet.Manager;
    using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
    using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
    using ZalsaRen.InterAction.API.Transport.Responses;

    /// <summary>
    /// Phones follow the same rule; two phones clash only when they share location type and phone
    /// type, and the same folder when folder-specific.
    /// </summary>
    public class PhoneList : LocatorList<Phone>
    {
        // Internal cached copy.
        private Phone m_primaryPhone;

        // Parent contact.
        private Contact m_contact;

        /// <summary>
        /// Constructor. There is exactly one of these for each contact object.
        /// </summary>
        /// <param name="contact">The contact that owns this phone list.</param>
        internal PhoneList(Contact contact)
            : base(new PhonePopulator(contact))
        {
            m_contact = contact;
        }

        /// <summary>
        /// If we're trying to add a unique phone, the other phones
        /// of that type need to be changed
        /// </summary>
        /// <param name="item">The phone being added</param>
        public override void Add(Phone item)
        {
            CheckAndUpdateUniqueItems(item);
            base.Add(item);
        }

        /// <summary>
        /// If we're trying to add a unique phone, the other phones
        /// of that type need to be changed
        /// </summary>
        /// <param name="index">The list index</param>
        /// <returns>The phone at that index</returns>
        public override Phone this[int index]
        {
            get
            {
                return base[index];
            }
            set
            {
                CheckAndUpdateUniqueItems(value);
                base[index] = value;
            }
        }

        /// <summary>
        /// If we're trying to add a unique phone, the other phones
        /// of that type need to be changed
        /// </summary>
        /// <param name="item">The phone</param>
        private void CheckAndUpdateUniqueItems(Phone item)
        {
            if (item.LocationType.IsUnique())
            {
                LocationType targetType = item.LocationType;
                if (item.Folder != null)
                {
                    // folder-specific unique address
                    foreach (Phone currentPhone in this)
                    {
                        // Folder-specific phones clash only with the same location type, folder
                        // and phone type.
                        if (currentPhone.LocationType.Equals(targetType) && currentPhone.Folder != null && currentPhone.Folder.Equals(item.Folder)
                            && currentPhone.PhoneType.Equals(item.PhoneType))
                        {
                            currentPhone.LocationType = new LocationType.AlternateLocationType(targetType).Get();
                            break;
                        }
                    }
                }
                else
                {
                    // global unique address
                    foreach (Phone currentPhone in this)
                    {
                        // Global phones clash only with other global phones of the same location
                        // type and phone type.
                        if (currentPhone.LocationType.Equals(targetType) && currentPhone.Folder == null && currentPhone.PhoneType.Equals(item.PhoneType))
                        {
                            currentPhone.LocationType = new LocationType.AlternateLocationType(targetType).Get();
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Retrieves all phone addresses with the specified LocationType and PhoneType
        /// </summary>
        /// <param name="locationType">Location Type</param>
        /// <param name="phoneType">Phone Type</param>
        /// <returns>List of Phones</returns>
        public IList<Phone> GetPhones(LocationType locationType, PhoneType phoneType)
        {
            IList<Phone> phones = new List<Phone>();

            foreach (Phone phone in this)
            {
                // Null or id-less types match every phone.
                if (locationType == null || locationType.Id == null || phone.LocationType.Equals(locationType))
                {
                    if (phoneType == null || phoneType.Id == null || phone.PhoneType.Equals(phoneType))
                    {
                        phones.Add(phone);
                    }
                }
            }
            return phones;
        }

        /// <summary>
        /// Get the regular business phone number by looking for
        /// a phone address that matches the criteria. The POE-A53565 Type Changes
        /// needed to clean up the various phone types differ depending on whether
        /// this is coming from a contact or a user.
       /// </summary>
        /// <returns>The first business phone. Otherwise, null.</returns>
        public Phone BusinessPhone
        {
            get
            {
                return GetUniquePhone(m_contact.Context.IsGlobalContext, LocationType.Business, PhoneType.Phone);
            }
        }

        /// <summary>
        /// Get the second business phone number by looking for
        /// a phone address that matches the criteria. The POE-A53565 Type Changes
        /// needed to clean up the various phone types differ depending on whether
        /// this is coming from a contact or a user.
        /// </summary>
        /// <returns>The first business phone. Otherwise, null.</returns>
        public Phone Business2Phone
        {
            get
            {
                return GetUniquePhone(m_contact.Context.IsGlobalContext, LocationType.Business2, PhoneType.Phone);
            }
        }

        /// <summary>
        /// Get the regular business mobile number by looking for
        /// a phone address that matches the criteria. The POE-A53565 Type Changes
        /// needed to clean up the various phone types differ depending on whether
        /// this is coming from a contact or a user.
        /// </summary>
        /// <returns>The first business mobile. Otherwise, null.</returns>
        public Phone BusinessMobile
        {
            get
            {
                return GetUniquePhone(m_contact.Context.IsGlobalContext, LocationType.Business, PhoneType.Mobile);
            }
        }

        /// <summary>
        /// Get the regular business fax number by looking for a phone
        /// address that matches the criteria. The POE-A53565 Type Changes needed to
        /// clean up the various phone types differ depending on whether this is coming
        /// from a contact or a user.
        /// </summary>
        /// <returns>The first business fax. Otherwise, null.</returns>
        public Phone BusinessFax
        {
            get
            {
                return GetUniquePhone(m_contact.Context.IsGlobalContext, LocationType.Business, PhoneType.Fax);
            }
        }

        /// <summary>
        /// Get the primary phone number.
        /// </summary>
        /// <returns>The primary phone location, if any. Otherwise, null.</returns>
        public Phone PrimaryPhone
        {
            get
            {
                // A null cache triggers a load, whose populator sets the primary phone; it stays
                // null when none is reported or matched.
                if (m_primaryPhone == null)
                {
                    InternalLazyList.Load();
                    return m_primaryPhone;
                }
                return m_primaryPhone;
            }

            internal set
            {
                m_primaryPhone = value;
            }
        }

        /// <summary>
        /// Gets the unique business, folder type, or user type phone addresses.
        /// </summary>
        /// <param name="isGlobal">Are we in a global or folder type context?</param>
        /// <param name="locationType">Location type to check for.</param>
        /// <param name="phoneType">Phone type to check for.</param>
        /// <returns>Phone</returns>
        internal Phone GetUniquePhone(bool isGlobal, LocationType locationType, PhoneType phoneType)
        {
            // Global context takes the first phone without a folder; a folder context takes the
            // first phone with any folder.
            foreach (Phone phone in GetPhones(locationType, phoneType))
            {
                if (isGlobal)
                {
                    if (phone.Folder == null)
                    {
                        return phone;
                    }
                }
                else if (phone.Folder != null)
                {
                    return phone;
                }
            }
            return null;
        }

        /// <summary>
        /// Class for populating the list of this object, if it's needed.
        /// </summary>
        private class PhonePopulator : LazyList<Phone>.AbstractPopulator
        {
            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="parent">Parent</param>
            public PhonePopulator(Contact parent)
                : base(parent)
            {
            }

            /// <summary>
            /// Gets the list contents.
            /// </summary>
            public override IList<Phone> Items
            {
                get
                {
                    // Loads from the server only for a saved, connected contact whose return
                    // options did not already request phones.
                    if (Parent.Id != null && Parent.Connection != null && ((Contact)Parent).Context.ReturnOptions.PhoneFlags == Contact.ContactContext.ApeContextNone)
                    {
                        PhoneSearchCriteria searchCriteria = new PhoneSearchCriteria();
                        searchCriteria.ContactId = Parent.Id;
                        searchCriteria.FolderId = ((Contact)Parent).Context.FolderId;
                        searchCriteria.SearchAllFolders = ((Contact)Parent).Context.SearchAllFolders;
                        searchCriteria.PhoneFlags = PhoneFlags.All;

                        var response = Parent.Connection.Phones.FindPhonesResponseData(searchCriteria, new PhoneReturnOptions());

                        var phones = Parent.Connection.Phones.BuildPhoneList(response);

                        // The primary phone is matched by equality so that the cached value points
                        // at the instance in the loaded list.
                        if (response.PrimaryPhone != null)
                        {
                            var primaryPhone = Parent.Connection.BuilderFactory.GetPhoneBuilder().BuildDomainObject(response.PrimaryPhone);
                            foreach (var phone in phones)
                            {
                                if (phone.Equals(primaryPhone))
                                {
                                    ((Contact)Parent).Phones.PrimaryPhone = phone;
                                }
                            }
                        }

                        return phones;
                    }

                    return new List<Phone>();
                }
            }
        }
    }
}
