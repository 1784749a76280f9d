/*
 * Represents a contact's phone, with a number, an extension, a phone type and an optional
 * associated postal address. It builds on Locator for the location type and folder. The
 * constructors store the phone type through SetValue and then reset PendingAction to NoChange.
 * ToString renders the number with an optional extension, and Equals and GetHashCode compare the
 * number, location type and phone type.
 */
using System.Text;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;

namespace ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses {
    public class Phone : Locator, IModificationInfo {
        private string m_number;
        private string m_extension;
        private Address m_address;
        private PhoneType m_phoneType;
        private bool m_isSharedPhone;
        public string PhoneNumber {
            get {
                HandleGhost();
                return m_number;
            }
            set {
                SetValue<string>("PhoneNumber", ref m_number, value);
            }
        }

        public PhoneType PhoneType {
            get {
                HandleGhost();
                return m_phoneType;
            }
            set {
                SetValue<PhoneType>("PhoneType", ref m_phoneType, value);
            }
        }

        public string Extension {
            get {
                HandleGhost();
                return m_extension;
            }
            set {
                SetValue<string>("Extension", ref m_extension, value);
            }
        }

        public Address AssociatedAddress {
            get {
                HandleGhost();
                return m_address;
            }
            set {
                // Stored through SetValue under the key "Address" rather than the property's own
                // name.
                SetValue<Address>("Address", ref m_address, value);
            }
        }

        public Phone(PhoneType type, LocationType locationType)
            : base(locationType) {
            // PhoneType passes through SetValue before PendingAction is reset, so a new phone
            // starts with no pending update.
            PhoneType = type;
            PendingAction = UpdateActionIndicator.NoChange;
        }

        public Phone(DomainId phoneTypeId, DomainId locationTypeId)
            : this(new PhoneType(phoneTypeId), new LocationType(locationTypeId)) {
            PendingAction = UpdateActionIndicator.NoChange;
        }

        /// <summary>
        /// Leaves the phone type and location type unset and is callable only inside the API.
        /// </summary>
        internal Phone() {
        }

        public bool IsSharedPhone {
            get {
                HandleGhost();
                return m_isSharedPhone;
            }
            internal set {
                m_isSharedPhone = value;
            }
        }

        /// <summary>
        /// A global phone is one that is not restricted to a folder.
        /// </summary>
        public bool IsGlobalPhone {
            get {
                HandleGhost();
                // Uses Locator.Folder: a null folder or an Id equal to the parsed "0" means
                // global.
                if (Folder == null)
                    return true;
                if (Folder.Id == DomainId.Parse("0"))
                    return true;
                return false;
            }
        }

        public override string ToString() {
            // For example, number "123" with extension "45" gives "123 x45". An empty number falls
            // back to the base text, and an empty extension adds nothing.
            if (string.IsNullOrEmpty(m_number))
                return base.ToString();
            StringBuilder number = new StringBuilder(m_number);
            if (!string.IsNullOrEmpty(m_extension)) {
                number.Append(" x");
                number.Append(Extension);
            }
            return number.ToString();
        }

        public override bool Equals(object obj) {
            bool baseEquals = base.Equals(obj);
            if (baseEquals) {
                return true;
            }
            // A null or non-Phone argument is never equal; the extension is not part of equality.
            Phone phone = obj as Phone;
            // Only the argument's fields are null-checked, so a phone whose own number is null
            // never equals a phone that has a number.
            return phone != null &&
                   phone.PhoneNumber != null &&
                   phone.LocationType != null &&
                   phone.PhoneType != null &&
                   phone.LocationType.Equals(LocationType) &&
                   phone.PhoneType.Equals(PhoneType) &&
                   PhoneNumber == phone.PhoneNumber;
        }

        /// <summary>
        /// Hashes on the same three fields Equals compares, with or without an Id, keeping equal
        /// phones in the same bucket; only a phone missing one of them hashes on its Id.
        /// </summary>
        public override int GetHashCode() {
            if (PhoneNumber != null && LocationType != null && PhoneType != null) {
                // With all three fields set, the hash is ((851 + h(number))*23 + h(location))*23 +
                // h(type), since 37*23 = 851.
                int hash = 37;
                hash = hash*23 + PhoneNumber.GetHashCode();
                hash = hash*23 + LocationType.GetHashCode();
                hash = hash*23 + PhoneType.GetHashCode();
                return hash;
            }
            if (Id != null) {
                return Id.GetHashCode();
            }
            return base.GetHashCode();
        }

        protected override void Load() {
        }

        #region IModificationInfo Members

        /// <summary>
        /// Creation and modification info use the inherited helpers, and only API code assigns
        /// them.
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
    }
}
