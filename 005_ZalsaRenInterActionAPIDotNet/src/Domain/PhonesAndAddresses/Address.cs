/*
 * Represents a contact's postal address, with its street parts, a formatted text and a list of
 * folder-specific mailing addresses. Most getters call HandleGhost before reading their field. The
 * editable street parts go through SetValue, while the display and sharing fields are set only
 * from inside the API. IsUpdateNeeded folds the state of every mailing address into the address's
 * own PendingAction without overriding a pending add or delete. Equals and GetHashCode treat
 * addresses with the same formatted text and location type as the same. The mailing address list
 * is built through a private populator that supplies no items of its own.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using System;
using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses {
    public class Address : Locator, IModificationInfo {
        /// <summary>
        /// Created in every constructor and marked readonly, so FolderSpecificMailingAddresses
        /// never returns null.
        /// </summary>
        private readonly DomainObjectList<MailingAddress> m_mailingAddresses;
        private string m_formattedAddress;
        private bool m_isSharedAddress;
        private string m_stateName;
        private bool m_isGlobalMailingAddress;
        private string m_streetAddress;
        private string m_city;
        private string m_state;
        private string m_postalCode;
        private string m_countryName;
        private DomainId m_countryId;
        private string m_additional;

        public Address(LocationType locationType)
            : base(locationType) {
            m_mailingAddresses = new DomainObjectList<MailingAddress>(new MailingAddressPopulator(this));
            // Runs after the base constructor has assigned LocationType through SetValue, so a new
            // address starts as NoChange.
            PendingAction = UpdateActionIndicator.NoChange;
        }

        public Address(DomainId locationTypeId)
            : this(new LocationType(locationTypeId)) {
            PendingAction = UpdateActionIndicator.NoChange;
        }

        /// <summary>
        /// Callable only inside the API. It leaves LocationType unset and PendingAction at whatever
        /// the base constructor gives it.
        /// </summary>
        internal Address() {
            m_mailingAddresses = new DomainObjectList<MailingAddress>(new MailingAddressPopulator(this));
        }

        public string FormattedAddress {
            get {
                HandleGhost();
                return m_formattedAddress;
            }
            internal set {
                m_formattedAddress = value;
            }
        }

        public bool IsSharedAddress {
            get {
                HandleGhost();
                return m_isSharedAddress;
            }
            internal set {
                m_isSharedAddress = value;
            }
        }

        public bool IsGlobalAddress {
            get {
                HandleGhost();
                // An address is global when it has no folder or its folder's Id equals the parsed
                // id "0". For example, a null Folder gives true, while a folder with Id 7 gives
                // false.
                if (Folder == null)
                    return true;
                if (Folder.Id == DomainId.Parse("0"))
                    return true;
                return false;
            }
        }

        public string StateName {
            get {
                HandleGhost();
                return m_stateName;
            }
            internal set {
                m_stateName = value;
            }
        }

        public bool IsGlobalMailingAddress {
            get {
                HandleGhost();
                return m_isGlobalMailingAddress;
            }
            internal set {
                m_isGlobalMailingAddress = value;
            }
        }

        public IList<MailingAddress> FolderSpecificMailingAddresses {
            get {
                HandleGhost();
                return m_mailingAddresses;
            }
        }

        /// <summary>
        /// Returns the wrapped list's InternalList without calling HandleGhost; IsUpdateNeeded
        /// iterates this list.
        /// </summary>
        internal IList<MailingAddress> InternalFolderSpecificMailingAddresses {
            get {
                return m_mailingAddresses.InternalList;
            }
        }

        public override bool IsUpdateNeeded() {
            // The base check is Locator's, which is true only if PendingAction is already Change,
            // AddChange or DeleteChange, so this branch keeps an existing action.
            if (base.IsUpdateNeeded() &&
                PendingAction != UpdateActionIndicator.AddChange &&
                PendingAction != UpdateActionIndicator.DeleteChange) {
                PendingAction = UpdateActionIndicator.Change;
            }

            //Check folderspecificmailingaddresses
            if (FolderSpecificMailingAddresses != null) {
                // Every mailing address is polled with no early exit, so each child's own
                // IsUpdateNeeded runs and can promote that child to Change. An address already
                // marked AddChange or DeleteChange keeps its action; for example, a new address
                // with an edited mailing address stays AddChange.
                foreach (MailingAddress address in InternalFolderSpecificMailingAddresses) {
                    if (address.IsUpdateNeeded() &&
                        PendingAction != UpdateActionIndicator.AddChange &&
                        PendingAction != UpdateActionIndicator.DeleteChange) {
                        PendingAction = UpdateActionIndicator.Change;
                    }
                }
            }

            // Adds and deletes count as pending updates here, unlike Folder, which returns true
            // only for Change.
            if (PendingAction == UpdateActionIndicator.Change ||
                PendingAction == UpdateActionIndicator.AddChange ||
                PendingAction == UpdateActionIndicator.DeleteChange) {
                return true;
            }
            return false;
        }

        public override string ToString() {
            // Reads the field directly rather than the FormattedAddress property, and falls back
            // to the base text when the field is null or empty.
            if (string.IsNullOrEmpty(m_formattedAddress))
                return base.ToString();
            return m_formattedAddress;
        }

        /// <summary>
        /// A null argument or an object that is not an Address is reported as not equal.
        /// </summary>
        public override bool Equals(object obj) {
            // Base equality is tried first. If it fails, two addresses still match on formatted
            // text and location type; for example, two addresses without Ids, both with text A and
            // equal LocationType, are equal.
            bool baseEquals = base.Equals(obj);
            if (baseEquals) {
                return true;
            }
            Address address = obj as Address;
            // Only the argument's fields are null-checked. This address's own FormattedAddress is
            // compared with ==, so a null text here never matches a non-null one.
            return address != null &&
                   address.FormattedAddress != null &&
                   address.LocationType != null &&
                   address.LocationType.Equals(LocationType) &&
                   FormattedAddress == address.FormattedAddress;
        }

        /// <summary>
        /// An address hashes on the same formatted text and location type that Equals compares,
        /// with or without an Id; only an address missing one of them hashes on its Id.
        /// </summary>
        public override int GetHashCode() {
            if (FormattedAddress != null && LocationType != null) {
                // Starting at 37, each step multiplies by 23 and adds one part, giving (851 +
                // textHash)*23 + typeHash. Overflow wraps in an unchecked context.
                int hash = 37;
                hash = hash*23 + FormattedAddress.GetHashCode();
                hash = hash*23 + LocationType.GetHashCode();
                return hash;
            }
            if (Id != null) {
                return Id.GetHashCode();
            }
            return base.GetHashCode();
        }

        /// <summary>
        /// There we no load strategies for addresses and cannot be since a load is based upon the host domain object.
        /// </summary>
        protected override void Load() {
        }

        #region IModificationInfo Members

        /// <summary>
        /// Created and LastModified read and write through the inherited modification-info helpers,
        /// and only API code can set them.
        /// </summary>
        public ModificationInfo Created {
            get {
                return GetCreatedInfo();
            }
            internal set {
                SetCreatedInfo(value);
            }
        }

        public ModificationInfo LastModified {
            get {
                return GetLastModifiedInfo();
            }
            internal set {
                SetLastModifiedInfo(value);
            }
        }

        #endregion

        #region Library Lookups

        /// <summary>
        /// Unlike the display fields above, the street parts can be edited from outside the API and
        /// are stored through SetValue under their property names.
        /// </summary>
        public string Street {
            get {
                HandleGhost();
                return m_streetAddress;
            }
            set {
                SetValue<string>("Street", ref m_streetAddress, value);
            }
        }

        public string City {
            get {
                HandleGhost();
                return m_city;
            }
            set {
                SetValue<string>("City", ref m_city, value);
            }
        }

        public string State {
            get {
                HandleGhost();
                return m_state;
            }
            set {
                SetValue<string>("State", ref m_state, value);
            }
        }

        public string PostalCode {
            get {
                HandleGhost();
                return m_postalCode;
            }
            set {
                SetValue<string>("PostalCode", ref m_postalCode, value);
            }
        }

        public string CountryName {
            get {
                HandleGhost();
                return m_countryName;
            }
            set {
                SetValue<string>("CountryName", ref m_countryName, value);
            }
        }

        public DomainId CountryId {
            get {
                HandleGhost();
                return m_countryId;
            }
            set {
                SetValue<DomainId>("CountryId", ref m_countryId, value);
            }
        }

        public string Additional {
            get {
                HandleGhost();
                return m_additional;
            }
            set {
                SetValue<string>("Additional", ref m_additional, value);
            }
        }
        #endregion

        #region MailingAddressPopulator

        /// <summary>
        /// Its Items property returns a new empty list on every read, so this populator contributes
        /// no mailing addresses.
        /// </summary>
        private class MailingAddressPopulator : LazyList<MailingAddress>.AbstractPopulator {
            public MailingAddressPopulator(Address parent) : base(parent) {
            }

            /// <summary>
            /// Addresses 'inherit' their access from their parent object they do not own their
            /// own security.
            /// </summary>
            public override IList<MailingAddress> Items {
                get {
                    return new List<MailingAddress>();
                }
            }
        }
        #endregion
    }
}
