/*
 * Represents a contact's electronic address, such as an email, web site or FTP address, tied to a
 * location type and an electronic address type. Its public constructors set the type through
 * SetValue and then reset PendingAction to NoChange, so a new object reports no update until it is
 * edited. Equality and hashing use the address text, location type and address type together. The
 * global check relies on a Folder property that this class declares itself.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;

namespace ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses {
    public class ElectronicAddress : Locator, IModificationInfo {
        private string m_address;
        private ElectronicAddressType m_electronicAddressType;
        /// <summary>
        /// This field is separate from Locator's folder field. The Folder property below hides
        /// Locator.Folder, so code holding a Locator reference reads and writes the other field.
        /// </summary>
        private Folder m_folder;
        private bool m_isSharedElectronicAddress;

        public string AddressText {
            get {
                HandleGhost();
                return m_address;
            }
            set {
                SetValue<string>("AddressText", ref m_address, value);
            }
        }

        public ElectronicAddressType ElectronicAddressType {
            get {
                HandleGhost();
                return m_electronicAddressType;
            }
            set {
                SetValue<ElectronicAddressType>("ElectronicAddressType", ref m_electronicAddressType, value);
            }
        }

        /// <summary>
        /// The folder this electronic address is restricted to if any. If null the electronic address is global.
        /// </summary>
        public Folder Folder {
            get {
                HandleGhost();
                return m_folder;
            }
            set {
                SetValue<Folder>("Folder", ref m_folder, value);
            }
        }

        /// <summary>
        /// ElectronicAddressType is assigned through SetValue before the reset below, so the reset
        /// decides the starting action.
        /// </summary>
        public ElectronicAddress(ElectronicAddressType type, LocationType locationType)
            : base(locationType) {
            ElectronicAddressType = type;
            PendingAction = UpdateActionIndicator.NoChange;
        }

        public ElectronicAddress(DomainId electronicAddressTypeId, DomainId locationTypeId)
            : this(new ElectronicAddressType(electronicAddressTypeId), new LocationType(locationTypeId)) {
            PendingAction = UpdateActionIndicator.NoChange;
        }

        /// <summary>
        /// Leaves both type fields unset and is callable only inside the API.
        /// </summary>
        internal ElectronicAddress() {
        }

        public bool IsGlobalElectronicAddress {
            get {
                HandleGhost();
                // Uses this class's own Folder: a null folder or an Id equal to the parsed "0"
                // means global, and Locator.Folder is not consulted.
                if (Folder == null)
                    return true;
                if (Folder.Id == DomainId.Parse("0"))
                    return true;
                return false;
            }
        }

        public bool IsSharedElectronicAddress {
            get {
                HandleGhost();
                return m_isSharedElectronicAddress;
            }
            internal set {
                m_isSharedElectronicAddress = value;
            }
        }

        public override string ToString() {
            // Shows the address text when present, otherwise the base text.
            if (string.IsNullOrEmpty(m_address))
                return base.ToString();
            return m_address;
        }

        /// <summary>
        /// A null or non-ElectronicAddress argument is not equal; otherwise equal means same text,
        /// location type and electronic address type.
        /// </summary>
        public override bool Equals(object obj) {
            bool baseEquals = base.Equals(obj);
            if (baseEquals) {
                return true;
            }
            ElectronicAddress address = obj as ElectronicAddress;
            if (address == null) {
                return false;
            }
            // Only the argument's fields are null-checked. This object's AddressText is compared
            // with ==, so a null text here never equals a non-null one.
            return address.AddressText != null &&
                   address.LocationType != null &&
                   address.ElectronicAddressType != null &&
                   address.LocationType.Equals(LocationType) &&
                   address.ElectronicAddressType.Equals(ElectronicAddressType) &&
                   AddressText == address.AddressText;
        }

        /// <summary>
        /// Must use the same fields as Equals so equal objects, with or without an Id, give equal
        /// hashes; only an address missing one of them hashes on its Id.
        /// </summary>
        public override int GetHashCode() {
            // With all three fields set, the hash is ((851 + h(text))*23 + h(location))*23 +
            // h(type). If any field is null, the Id hash is used, and failing that the base hash.
            if (AddressText != null && LocationType != null && ElectronicAddressType != null) {
                int hash = 37;
                hash = hash*23 + AddressText.GetHashCode();
                hash = hash*23 + LocationType.GetHashCode();
                hash = hash*23 + ElectronicAddressType.GetHashCode();
                return hash;
            }
            if (Id != null) {
                return Id.GetHashCode();
            }
            return base.GetHashCode();
        }

        #region IModificationInfo Members

        /// <summary>
        /// Modification info goes through the inherited get and set helpers, and only API code
        /// assigns it.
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

        protected override void Load() {
        }
        #endregion
    }
}
