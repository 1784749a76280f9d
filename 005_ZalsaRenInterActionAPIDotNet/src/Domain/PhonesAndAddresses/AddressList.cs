namespace ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Interface.Foundation.Common;
    using ZalsaRen.InterAction.API.Common;
    using ZalsaRen.InterAction.API.Common.Enumeration;
    using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
    using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
    using ZalsaRen.InterAction.API.DotNet.Exceptions;
    using ZalsaRen.InterAction.API.DotNet.Manager;
    using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
    using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;

    /// <summary>
    /// Keeps at most one address per unique location type, per folder for folder-specific
    /// addresses, by demoting an existing holder to the alternate type before a new one goes in.
    /// </summary>
    public class AddressList : LocatorList<Address>
    {
        // Parent contact.
        private Contact m_contact;

        /// <summary>
        /// Constructor. There is exactly one of these for each contact object.
        /// </summary>
        /// <param name="contact">The contact that owns this address list.</param>
        internal AddressList(Contact contact)
            : base(new AddressPopulator(contact))
        {
            m_contact = contact;
        }

        /// <summary>
        /// If we're trying to add a unique address, the other addresses
        /// of that type need to be changed
        /// </summary>
        /// <param name="item">The address being added</param>
        public override void Add(Address item)
        {
            // The demotion must run before the base add, otherwise the loop would find and demote
            // the newly added item itself.
            CheckAndUpdateUniqueItems(item);
            base.Add(item);
        }

        /// <summary>
        /// If we're trying to add a unique address, the other addresses
        /// of that type need to be changed
        /// </summary>
        /// <param name="index">The list index</param>
        /// <returns>The address at that index</returns>
        public override Address this[int index]
        {
            get
            {
                return base[index];
            }
            set
            {
                // Demotion runs before the slot is replaced, so if the old item at this index
                // holds the same unique type it is demoted even though it is about to be
                // overwritten.
                CheckAndUpdateUniqueItems(value);
                base[index] = value;
            }
        }

        /// <summary>
        /// If we're trying to add a unique address, the other addresses
        /// of that type need to be changed
        /// </summary>
        /// <param name="item">The address</param>
        private void CheckAndUpdateUniqueItems(Address item)
        {
            // Non-unique location types can repeat freely, so nothing is changed for them.
            if (item.LocationType.IsUnique())
            {
                LocationType targetType = item.LocationType;
                if (item.Folder != null)
                {
                    // folder-specific unique address
                    foreach (Address currentAddress in this)
                    {
                        // A folder-specific unique address only clashes with one in the same
                        // folder; global addresses of the same type are left alone.
                        if (currentAddress.LocationType.Equals(targetType) && currentAddress.Folder != null && currentAddress.Folder.Equals(item.Folder))
                        {
                            currentAddress.LocationType = new LocationType.AlternateLocationType(targetType).Get();
                            // Stops after the first match, which relies on the list already
                            // holding at most one item per unique type and scope.
                            break;
                        }
                    }
                }
                else
                {
                    // global unique address
                    foreach (Address currentAddress in this)
                    {
                        // A global unique address only clashes with another global address;
                        // folder-specific addresses of the same type are left alone.
                        if (currentAddress.LocationType.Equals(targetType) && currentAddress.Folder == null)
                        {
                            currentAddress.LocationType = new LocationType.AlternateLocationType(targetType).Get();
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get the mailing address, if there is one.
        /// </summary>
        /// <returns>The first mailing address we find. Otherwise, null.</returns>
        public Address MailingAddress
        {
            get
            {
                Address mailingAddress;
                // Outside the global context the folder is built from the context's folder id
                // alone and matched only by id in GetFolderMailingAddress.
                if (m_contact.Context.IsGlobalContext)
                {
                    mailingAddress = GetGlobalMailingAddress();
                }
                else
                {
                    Folder folder = new Folder();
                    folder.Id = m_contact.Context.FolderId;
                    mailingAddress = GetFolderMailingAddress(folder);
                }
                return mailingAddress;
            }
        }
        /// <summary>
        /// Get the business address, if there is one.
        /// </summary>
        /// <returns>The first business address we find. Otherwise, null.</returns>
        public Address BusinessAddress
        {
            get
            {
                return GetUniqueAddress(m_contact.Context.IsGlobalContext, LocationType.Business);
            }
        }

        /// <summary>
        /// Retrieves all addresses with the specified LocationType
        /// </summary>
        /// <param name="locationType">Location Type</param>
        /// <returns>List of Addresses</returns>
        public IList<Address> GetAddresses(LocationType locationType)
        {
            IList<Address> addresses = new List<Address>();
            foreach (Address address in this)
            {
                // A null location type, or one with a null id, acts as a wildcard and returns
                // every address.
                if (locationType == null || locationType.Id == null || address.LocationType.Equals(locationType))
                {
                    addresses.Add(address);
                }
            }
            return addresses;
        }

        /// <summary>
        /// Clear the "IsGlobalMailingAddress"flag on all addresses or a specific address.
        /// </summary>
        /// <param name="address">If not null, the address to clear the "IsGlobalMailingAddress" status on. 
        /// If null, then this method will clear all addresses' "IsGlobalMailingAddress" status.</param>
        public void ClearGlobalMailingAddress(Address address)
        {
            // The "other" address is not in the list. We have to handle it specifically.
            List<Address> fullAddressList = new List<Address>(this);
            // The user's other address is held outside this list, so it is added to a local copy
            // to be searched as well.
            if (m_contact.UserContactInformation != null && m_contact.UserContactInformation.OtherAddress != null)
            {
                fullAddressList.Add(m_contact.UserContactInformation.OtherAddress);
            }

            foreach (Address current in fullAddressList)
            {
                if (address == null || address.Equals(current))
                {
                    if (current.IsGlobalMailingAddress)
                    {
                        current.IsGlobalMailingAddress = false;
                        current.PendingAction = UpdateActionIndicator.Update;
                        // Stops at the first cleared flag, so with a null argument only one
                        // flagged address is cleared; this relies on at most one address carrying
                        // the flag.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Retrieves the address on the contact that is flagged as the Global Mailing Address.
        /// </summary>
        /// <returns>The Global Mailing Address</returns>
        public Address GetGlobalMailingAddress()
        {
            foreach (Address address in this)
            {
                if (address.IsGlobalMailingAddress)
                {
                    return address;
                }
            }

            // The other address is checked only after the list, so a flagged list entry takes
            // precedence over it.
            if (m_contact.UserContactInformation != null && m_contact.UserContactInformation.OtherAddress != null &&
                m_contact.UserContactInformation.OtherAddress.IsGlobalMailingAddress)
            {
                // "Other Address" is the Global Mailing Address if it's flagged as such, but it's not in the address list
                return m_contact.UserContactInformation.OtherAddress;
            }
            return null;
        }

        /// <summary>
        /// Sets the contact's Global Mailing Address. The contact's other addresses will then have their
        /// Global Mailing Address set to "false"
        /// </summary>
        /// <param name="globalMailingAddress">The address that should be the Global Mailing Address for the entire contact</param>
        public void SetGlobalMailingAddress(Address globalMailingAddress)
        {
            bool found = false;

            // All flags are cleared first so that only the chosen address ends up flagged.
            ClearGlobalMailingAddress(null);

            foreach (Address address in this)
            {
                if (address.Equals(globalMailingAddress))
                {
                    // Only a global address gets the IsGlobalMailingAddress flag; a private address is left as it is.
                    if (address.IsGlobalAddress)
                    {
                        address.IsGlobalMailingAddress = true;
                        // An address with no id that is not user-scoped is marked as a new record;
                        // anything else is marked as an update.
                        if (address.Id == null && m_contact.UserFirmScope != UserFirmScopeIndicator.User)
                        {
                            address.PendingAction = UpdateActionIndicator.Add;
                        }
                        else
                        {
                            address.PendingAction = UpdateActionIndicator.Update;
                        }
                        found = true;
                    }
                    else
                    {
                        // A private address still counts as found, so it is not added again even
                        // though it receives no flag.
                        found = true;
                    }
                }
            }

            if (!found)
            {
                // Didn't find it in the current list of addresses, add a new item and set the IsGlobalMailingAddress 
                //  flag. We need to add it - it should be properly initialized in whatever fashion is relevant for 
                //  the business need.
                globalMailingAddress.IsGlobalMailingAddress = true;
                // Reference equality is used here: only the very same other-address object skips
                // the add, since that address is never held in this list.
                if (m_contact.UserContactInformation != null && m_contact.UserContactInformation.OtherAddress == globalMailingAddress)
                {
                    // Special case - this is the user's "other" address.
                    globalMailingAddress.PendingAction = UpdateActionIndicator.Update;
                }
                else
                {
                    Add(globalMailingAddress);
                }
            }
        }

        /// <summary>
        /// Sets the given address as the folder specific mailing address for the given folder.
        /// If the address already holds a mailing address for that folder, nothing is added.
        /// </summary>
        /// <param name="folderSpecificMailingAddress">A contact address with the IsGlobalAddress field set to false.</param>
        /// <param name="folder">The folder the folder specific mailing address refers to.</param>
        public void SetFolderMailingAddress(Address folderSpecificMailingAddress, Folder folder)
        {
            bool folderSpecificAddressFound = false;
            bool folderFound;

            // Every matching address gets a mailing-address entry for the folder unless it already
            // has one, so duplicates per folder are avoided.
            foreach (Address address in this)
            {
                if (address.Equals(folderSpecificMailingAddress))
                {
                    if (address.FolderSpecificMailingAddresses.Count > 0)
                    {
                        folderFound = false;
                        foreach (MailingAddress mailingAddress in address.FolderSpecificMailingAddresses)
                        {
                            if (mailingAddress.MailingAddressFolderId == folder.Id)
                            {
                                folderFound = true;
                            }
                        }

                        if (!folderFound)
                        {
                            MailingAddress newMailingAddress = CreateNewFolderSpecificMailingAddress(address, folder);
                            newMailingAddress.PendingAction = UpdateActionIndicator.Add;
                            address.FolderSpecificMailingAddresses.Add(newMailingAddress);
                        }
                    }
                    else
                    {
                        MailingAddress newMailingAddress = CreateNewFolderSpecificMailingAddress(address, folder);
                        newMailingAddress.PendingAction = UpdateActionIndicator.Add;
                        address.FolderSpecificMailingAddresses.Add(newMailingAddress);
                    }
                    folderSpecificAddressFound = true;
                }
            }

            // An address that is not in the list gets its folder entry first and is then added,
            // which also runs the unique-type demotion.
            if (!folderSpecificAddressFound)
            {
                // Didn't find it in the current list of addresses, so give it a folder specific mailing address
                // and add it. It should be properly initialized in whatever fashion is relevant for
                // the business need.
                MailingAddress newMailingAddress = CreateNewFolderSpecificMailingAddress(folderSpecificMailingAddress, folder);
                newMailingAddress.PendingAction = UpdateActionIndicator.Add;
                folderSpecificMailingAddress.FolderSpecificMailingAddresses.Add(newMailingAddress);
                Add(folderSpecificMailingAddress);
            }
        }

        /// <summary>
        /// Returns the address that is the folder specific mailing address for the given folder.  If no address exists, return null.
        /// </summary>
        /// <param name="folder">The folder for which to retrieve the folder specific mailing address for.</param>
        /// <returns>Null or the folder specific mailing address for the folder specified.</returns>
        public Address GetFolderMailingAddress(Folder folder)
        {
            foreach (Address address in this)
            {
                // Returns the first address having an entry for the folder id; the order of the
                // list decides if more than one matches.
                if (address.FolderSpecificMailingAddresses != null)
                {
                    foreach (MailingAddress mailingAddress in address.FolderSpecificMailingAddresses)
                    {
                        if (mailingAddress.MailingAddressFolderId == folder.Id)
                        {
                            return address;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Clears the folder specific mailing address from all addresses
        /// </summary>
        /// <param name="folder"> The folder you wish to clear the mailing address of </param>
        public void ClearFolderMailingAddress(Folder folder)
        {
            foreach (Address address in this)
            {
                ClearFolderMailingAddress(folder, address);
            }
        }

        /// <summary>
        /// Clears the folder specific mailing address from the specified address
        /// </summary>
        /// <param name="folder"> The folder you wish to clear the mailing address of </param>
        /// <param name="address"> The address from which to clear the folder specific mailing address </param>
        public void ClearFolderMailingAddress(Folder folder, Address address)
        {
            if (address.FolderSpecificMailingAddresses != null)
            {
                // The placeholder instance is never removed; the found flag decides whether a real
                // match is removed.
                MailingAddress mailingAddress = new MailingAddress();
                bool found = false;
                foreach (MailingAddress fsma in address.FolderSpecificMailingAddresses)
                {
                    if (fsma.MailingAddressFolderId == folder.Id)
                    {
                        mailingAddress = fsma;
                        found = true;
                        break;
                    }
                }
                if (found)
                {
                    // Removal happens after the loop, since changing the collection while
                    // enumerating it would throw.
                    address.FolderSpecificMailingAddresses.Remove(mailingAddress);
                }
            }
        }

        /// <summary>
        /// Gets the unique business, folder type, or user type address.
        /// </summary>
        /// <param name="isGlobal">Are we in a global or folder type context?</param>
        /// <param name="locationType">Location type to check for.</param>
        /// <returns>Address</returns>
        internal Address GetUniqueAddress(bool isGlobal, LocationType locationType)
        {
            // In the global context only addresses without a folder qualify; otherwise the first
            // address with any folder is returned, whatever that folder is.
            foreach (Address addr in GetAddresses(locationType))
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
        /// Creates a new FolderSpecificMailingAddress from the given address and folder
        /// </summary>
        /// <param name="address"> Address to create the mailing address from </param>
        /// <param name="folder"> Folder to create the mailing address from </param>
        /// <returns> MailingAddress </returns>
        internal MailingAddress CreateNewFolderSpecificMailingAddress(Address address, Folder folder)
        {
            MailingAddress folderSpecificMailingAddress = new MailingAddress();
            // Both ids are required up front, so a contact or folder that has not been saved
            // cannot get a folder-specific mailing address.
            if (m_contact.Id == null)
            {
                throw new DotNetAPIException(ErrorCode.DotNetFolderSpecificMailingAddressContactIdNull,
                                        ErrorCode.GetMeaning(ErrorCode.DotNetFolderSpecificMailingAddressContactIdNull));
            }
            if (folder.Id == null)
            {
                throw new DotNetAPIException(ErrorCode.DotNetFolderSpecificMailingAddressFolderIdNull,
                                        ErrorCode.GetMeaning(ErrorCode.DotNetFolderSpecificMailingAddressFolderIdNull));
            }
            // An address not yet saved leaves the address id unset on the new entry.
            if (address.Id != null)
            {
                folderSpecificMailingAddress.AddressId = address.Id;
            }
            folderSpecificMailingAddress.ContactId = m_contact.Id;
            folderSpecificMailingAddress.MailingAddressFolderId = folder.Id;
            return folderSpecificMailingAddress;
        }

        /// <summary>
        /// Class for populating the address list of this object, if it's needed.
        /// </summary>
        private class AddressPopulator : LazyList<Address>.AbstractPopulator
        {
            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="parent">Parent</param>
            public AddressPopulator(Contact parent)
                : base(parent)
            {
            }

            /// <summary>
            /// Gets the list contents.
            /// </summary>
            public override IList<Address> Items
            {
                get
                {
                    // Loads from the server only for a saved, connected contact whose return
                    // options did not already request addresses; otherwise the list starts empty.
                    if (Parent.Id != null && Parent.Connection != null && ((Contact)Parent).Context.ReturnOptions.AddressFlags == Contact.ContactContext.ApeContextNone)
                    {
                        AddressSearchCriteria searchCriteria = new AddressSearchCriteria();
                        searchCriteria.ContactId = Parent.Id;
                        searchCriteria.FolderId = ((Contact)Parent).Context.FolderId;
                        searchCriteria.SearchAllFolders = ((Contact)Parent).Context.SearchAllFolders;
                        searchCriteria.AddressFlags = AddressFlags.All;

                        var response = Parent.Connection.Addresses.FindAddressesResponseData(searchCriteria, new AddressReturnOptions());

                        var addresses = Parent.Connection.Addresses.BuildAddressList(response);

                        // we should never display 'OTH'
                        if (Parent.Id.ClassType == DomainId.DomainIdClassType.UserContact)
                        {
                            // For user contacts, addresses of the Other location type are removed
                            // because that address is kept separately as the user's other address.
                            addresses = addresses.Where(address => address.LocationType.Id != InterActionConstants.LocationTypeId.Other).ToList();
                        }

                        return addresses;
                    }

                    return new List<Address>();
                }
            }
        }
    }
}
