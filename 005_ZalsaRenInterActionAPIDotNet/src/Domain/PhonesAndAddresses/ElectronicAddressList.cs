namespace ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses
{
    using System.Collections.Generic;
    using Interface.Foundation.Common;
    using ZalsaRen.InterAction.API.Common;
    using ZalsaRen.InterAction.API.Common.Enumeration;
    using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
    using ZalsaRen.InterAction.API.DotNet.Exceptions;
    using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
    using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
    using ZalsaRen.InterAction.API.Transport;

    /// <summary>
    /// Same one-per-unique-location-type rule as the address list, but a clash also requires the
    /// same electronic address type, so a business email and a business website can both exist.
    /// </summary>
    public class ElectronicAddressList : LocatorList<ElectronicAddress>
    {
        // Internal cached copy.
        private ElectronicAddress m_primaryEmail;

        // Parent contact.
        private Contact m_contact;

        /// <summary>
        /// Constructor. There is exactly one of these for each contact object.
        /// </summary>
        /// <param name="contact">The contact that owns this electronic address list.</param>
        internal ElectronicAddressList(Contact contact)
            : base(new ElectronicAddressPopulator(contact))
        {
            m_contact = contact;
        }

        /// <summary>
        /// If we're trying to add a unique address, the other addresses
        /// of that type need to be changed
        /// </summary>
        /// <param name="item">The electronic address being added</param>
        public override void Add(ElectronicAddress item)
        {
            CheckAndUpdateUniqueItems(item);
            base.Add(item);
        }

        /// <summary>
        /// If we're trying to add a unique address, the other addresses
        /// of that type need to be changed
        /// </summary>
        /// <param name="index">The list index</param>
        /// <returns>The electronic address at that index</returns>
        public override ElectronicAddress this[int index]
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
        /// If we're trying to add a unique address, the other addresses
        /// of that type need to be changed
        /// </summary>
        /// <param name="item">The electronic address</param>
        private void CheckAndUpdateUniqueItems(ElectronicAddress item)
        {
            if (item.LocationType.IsUnique())
            {
                LocationType targetType = item.LocationType;
                if (item.Folder != null)
                {
                    // folder-specific unique address
                    foreach (ElectronicAddress currentAddress in this)
                    {
                        // Folder-specific items clash only with the same location type, folder and
                        // electronic address type.
                        if (currentAddress.LocationType.Equals(targetType) && currentAddress.Folder != null && currentAddress.Folder.Equals(item.Folder)
                             && currentAddress.ElectronicAddressType.Equals(item.ElectronicAddressType))
                        {
                            currentAddress.LocationType = new LocationType.AlternateLocationType(targetType).Get();
                            break;
                        }
                    }
                }
                else
                {
                    // global unique address
                    foreach (ElectronicAddress currentAddress in this)
                    {
                        // Global items clash only with other global items of the same location type
                        // and electronic address type.
                        if (currentAddress.LocationType.Equals(targetType) && currentAddress.Folder == null && currentAddress.ElectronicAddressType.Equals(item.ElectronicAddressType))
                        {
                            currentAddress.LocationType = new LocationType.AlternateLocationType(targetType).Get();
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get the primary email address.
        /// </summary>
        /// <returns>The primary electronic address, if any. Otherwise, null.</returns>
        public ElectronicAddress PrimaryEmail
        {
            get
            {
                // A null cache triggers a load, whose populator sets the primary email as a side
                // effect; it stays null if the server reports none or nothing matches.
                if (m_primaryEmail == null)
                {
                    InternalLazyList.Load();
                    return m_primaryEmail;
                }
                return m_primaryEmail;
            }

            internal set
            {
                m_primaryEmail = value;
            }
        }

        /// <summary>
        /// Get the contact's website address of the specified location and address type.
        /// Use carefully - does an iteration over contact's entire address list.
        /// </summary>
        /// <returns>The first business website. Otherwise, null.</returns>
        public ElectronicAddress BusinessWebsite
        {
            get
            {
                return GetUniqueElectronicAddress(m_contact.Context.IsGlobalContext, LocationType.Business, ElectronicAddressType.WebSite);
            }
        }

        /// <summary>
        /// Get the contact's email address of the specified location and address type.
        /// Use carefully - does an iteration over contact's entire address list.
        /// </summary>
        /// <returns>The first business email address. Otherwise, null.</returns>
        public ElectronicAddress BusinessEmailAddress
        {
            get
            {
                return GetUniqueElectronicAddress(m_contact.Context.IsGlobalContext, LocationType.Business, ElectronicAddressType.Email);
            }
        }

        /// <summary>
        ///  Retrieves all electronic addresses with the specified LocationType and ElectronicAddressType
        /// </summary>
        /// <param name="locationType">Location Type</param>
        /// <param name="electronicAddressType">ElectronicAddress Type</param>
        /// <returns>List of ElectronicAddresses</returns>
        public IList<ElectronicAddress> GetElectronicAddresses(LocationType locationType, ElectronicAddressType electronicAddressType)
        {
            List<ElectronicAddress> results = new List<ElectronicAddress>();

            foreach (ElectronicAddress address in this)
            {
                // A null type, or one with a null id, matches everything for that criterion.
                if ((locationType == null) || (locationType.Id == null) || address.LocationType.Equals(locationType))
                {
                    if ((electronicAddressType == null) || (electronicAddressType.Id == null) || address.ElectronicAddressType.Equals(electronicAddressType))
                    {
                        results.Add(address);
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Get one of the unique business, folder type, or user type electronic address.
        /// </summary>
        /// <param name="isGlobal">Are we in a global or folder type context?</param>
        /// <param name="locationType">Location type to check for.</param>
        /// <param name="electronicAddressType">Electronic address type to check for.</param>
        /// <returns>The electronic address.</returns>
        internal ElectronicAddress GetUniqueElectronicAddress(bool isGlobal, LocationType locationType, ElectronicAddressType electronicAddressType)
        {
            // The location type is always Business here, whatever is passed in as the location
            // type argument.
            foreach (ElectronicAddress addr in GetElectronicAddresses(LocationType.Business, electronicAddressType))
            {
                if (isGlobal)
                {
                    if (addr.Folder == null)
                    {
                        return addr;
                    }
                }
                else if (addr.Folder != null)
                {
                    return addr;
                }
            }
            return null;
        }

        /// <summary>
        /// Class for populating the electronic addresses list of this object, if it's needed.
        /// </summary>
        private class ElectronicAddressPopulator : LazyList<ElectronicAddress>.AbstractPopulator
        {
            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="parent">Parent</param>
            public ElectronicAddressPopulator(Contact parent)
                : base(parent)
            {
            }

            /// <summary>
            /// Gets the list items.
            /// </summary>
            public override IList<ElectronicAddress> Items
            {
                get
                {
                    // Loads from the server only for a saved, connected contact whose return
                    // options did not already request electronic addresses.
                    if (Parent.Id != null && Parent.Connection != null && ((Contact)Parent).Context.ReturnOptions.ElectronicAddressFlags == Contact.ContactContext.ApeContextNone)
                    {
                        ElectronicAddressSearchCriteria searchCriteria = new ElectronicAddressSearchCriteria();
                        searchCriteria.ContactId = Parent.Id;
                        searchCriteria.FolderId = ((Contact)Parent).Context.FolderId;
                        searchCriteria.SearchAllFolders = ((Contact)Parent).Context.SearchAllFolders;
                        searchCriteria.ElectronicAddressFlags = ElectronicAddressFlags.All;

                        var response = Parent.Connection.ElectronicAddresses.FindElectronicAddressesResponseData(searchCriteria, new ElectronicAddressReturnOptions());

                        var addresses = Parent.Connection.ElectronicAddresses.BuildElectronicAddressList(response);

                        // The primary email is rebuilt and matched by equality so that the cached
                        // primary is the same instance held in the list.
                        if (response.PrimaryEmail != null)
                        {
                            var primaryEmail = Parent.Connection.BuilderFactory.GetElectronicAddressBuilder().BuildDomainObject(response.PrimaryEmail);
                            foreach (var address in addresses)
                            {
                                if (address.Equals(primaryEmail))
                                {
                                    ((Contact)Parent).ElectronicAddresses.PrimaryEmail = address;
                                }
                            }
                        }

                        return addresses;
                    }

                    return new List<ElectronicAddress>();
                }
            }
        }
    }
}
