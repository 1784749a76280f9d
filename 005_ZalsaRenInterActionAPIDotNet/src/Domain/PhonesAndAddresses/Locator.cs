/*
 * Shared base for phones and for postal and electronic addresses. It holds the contact ids, the
 * location type, a description, external system data and an optional folder restriction. Every
 * property getter calls HandleGhost before returning its field. Editable values go through
 * SetValue, while the ids and external data are assigned only inside the API. Its IsUpdateNeeded
 * reports the existing PendingAction rather than deriving a new one.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;

namespace ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses {
    /// <summary>
    /// For internal api use only!!
    /// </summary>
    public abstract class Locator : DomainObject {
        private DomainId m_owningContactId;
        private DomainId m_contactId;
        private LocationType m_location;
        private string m_description;
        private ExternalSystemInformation m_externalSystemInformation;
        private Folder m_folder;

        /// <summary>
        /// Protected, so only subclasses supply the location type, which is stored through
        /// SetValue.
        /// </summary>
        protected Locator(LocationType locationType) {
            LocationType = locationType;
        }

        internal Locator() {
        }

        public DomainId OwningContactId {
            get {
                HandleGhost();
                return m_owningContactId;
            }
            internal set {
                m_owningContactId = value;
            }
        }

        public DomainId ContactId {
            get {
                HandleGhost();
                return m_contactId;
            }
            internal set {
                m_contactId = value;
            }
        }

        /// <summary>
        /// Returns true for Change, AddChange or DeleteChange and false otherwise. Address promotes
        /// its children's changes before relying on this result.
        /// </summary>
        public override bool IsUpdateNeeded() {
            if (PendingAction == UpdateActionIndicator.Change ||
                PendingAction == UpdateActionIndicator.AddChange ||
                PendingAction == UpdateActionIndicator.DeleteChange) {
                return true;
            }
            return false;
        }

        public LocationType LocationType {
            get {
                HandleGhost();
                return m_location;
            }
            set {
                SetValue<LocationType>("LocationType", ref m_location, value);
            }
        }

        public string Description {
            get {
                HandleGhost();
                return m_description;
            }
            set {
                SetValue<string>("Description", ref m_description, value);
            }
        }

        public ExternalSystemInformation ExternalSystemInformation {
            get {
                HandleGhost();
                return m_externalSystemInformation;
            }
            internal set {
                m_externalSystemInformation = value;
            }
        }

        /// <summary>
        /// The folder this object is restricted to if any. If null the address/phone is global.
        /// </summary>
        public Folder Folder {
            // Phone and Address also treat a folder whose Id equals the parsed "0" as global.
            get {
                HandleGhost();
                return m_folder;
            }
            set {
                SetValue<Folder>("Folder", ref m_folder, value);
            }
        }
    }
}
