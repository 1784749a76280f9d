/*
 * Models a contact-list folder with its flag, audit, enterprise and data change management
 * settings. Most public setters pass the property name and the new value to the inherited
 * SetValue, while the members with internal setters bypass it and are filled inside the API.
 * IsUpdateNeeded folds the folder's own state and that of its FolderType, ContactTypeInformation
 * and flag descriptions into a single Change action. ResetPendingAction clears the folder and its
 * FolderType. Turning IsFlagUsed on for the first time is what creates the default flag
 * description list.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Domain.AdditionalFields;
using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.DotNet.Domain.ContactLists {
    public class Folder : ContactList, IModificationInfo {
        private FolderType m_folderType;
        /// <summary>
        /// Nullable, so a folder can carry no frequently-used setting at all, which is distinct
        /// from false.
        /// </summary>
        private bool? m_isFrequentlyUsed;
        private string m_description;
        private bool m_isFlagUsed;
        private string m_flagDescription;
        private bool m_isInitiallyFlagged;
        private bool m_isAudited;
        private bool m_isEnterpriseFolder;
        /// <summary>
        /// Backs the PersonCompanyAllowed property, whose name differs from this field's.
        /// </summary>
        private PersonCompanyAllowedIndicator m_identityTypeIndicator;
        private FlagIndicator m_defaultFlagIndicator;
        /// <summary>
        /// Stays null until IsFlagUsed is first set to true or the internal FlagDescriptions setter
        /// assigns a list.
        /// </summary>
        private IList<FlagDescription> m_flagDescriptions;

        public FolderType FolderType {
            get {
                return m_folderType;
            }
            set {
                SetValue<FolderType>("FolderType", ref m_folderType, value);
            }
        }

        public bool? IsFrequentlyUsed {
            get {
                return m_isFrequentlyUsed;
            }
            set {
                SetValue<bool?>("IsFrequentlyUsed", ref m_isFrequentlyUsed, value);
            }
        }

        public string Description {
            get {
                return m_description;
            }
            set {
                SetValue<string>("Description", ref m_description, value);
            }
        }

        /// <summary>
        /// Set or Get whether the folder is flagged. Setting true will automatically populate the default flag descriptions.
        /// However, setting back to false will not clear the populated descriptions nor will setting to true more than once 
        /// overwrite the existing descriptions
        /// </summary>
        public bool IsFlagUsed {
            get {
                return m_isFlagUsed;
            }
            set {
                // Defaults are created only on a change from false to true when no list exists
                // yet. For example, from false with a null list, setting true loads DefaultFlags.
                // Setting false afterwards keeps that list, and setting true again finds it
                // non-null and leaves it as it is.
                if (!m_isFlagUsed) {
                    if (value) {
                        if (m_flagDescriptions == null) {
                            m_flagDescriptions = ContactLists.FlagDescription.DefaultFlags();
                        }
                    }
                }
                // The flag itself is stored only after the list is prepared, whether or not the
                // value changed.
                SetValue<bool>("IsFlagUsed", ref m_isFlagUsed, value);
            }
        }

        public string FlagDescription {
            get {
                return m_flagDescription;
            }
            set {
                SetValue<string>("FlagDescription", ref m_flagDescription, value);
            }
        }

        public bool IsInitiallyFlagged {
            get {
                return m_isInitiallyFlagged;
            }
            set {
                SetValue<bool>("IsInitiallyFlagged", ref m_isInitiallyFlagged, value);
            }
        }

        public FlagIndicator DefaultFlagIndicator {
            get {
                return m_defaultFlagIndicator;
            }
            set {
                SetValue<FlagIndicator>("DefaultFlagIndicator", ref m_defaultFlagIndicator, value);
            }
        }

        /// <summary>
        /// Shortcut method to easily get and set flag descriptions 
        /// </summary>
        public IList<FlagDescription> FlagDescriptions {
            get {
                return m_flagDescriptions;
            }
            // Bypasses SetValue. Changes inside the list are detected later, when IsUpdateNeeded
            // polls each description.
            internal set {
                m_flagDescriptions = value;
            }
        }

        public bool IsAudited {
            get {
                return m_isAudited;
            }
            set {
                SetValue<bool>("IsAudited", ref m_isAudited, value);
            }
        }

        public bool IsEnterpriseFolder {
            get {
                return m_isEnterpriseFolder;
            }
            set {
                SetValue<bool>("IsEnterpriseFolder", ref m_isEnterpriseFolder, value);
            }
        }

        public PersonCompanyAllowedIndicator PersonCompanyAllowed {
            get {
                return m_identityTypeIndicator;
            }
            set {
                SetValue<PersonCompanyAllowedIndicator>("PersonCompanyAllowed", ref m_identityTypeIndicator, value);
            }
        }

        /// <summary>
        /// An auto-property outside SetValue. IsUpdateNeeded consults its own IsUpdateNeeded only
        /// when it is not null.
        /// </summary>
        public ContactTypeInformation ContactTypeInformation {
            get; set;
        }

        /// <summary>
        /// If true, this means a data change management record will be written
        /// for each modification to a contact in this folder.
        /// </summary>
        public bool DCMApplies {
            get; 
            internal set;
        }

        /// <summary>
        /// If true, this means that a data change management configuration for this folder exists.
        /// </summary>
        public bool DCMConfigured {
            get;
            internal set;
        }

        /// <summary>
        /// Configuration information for data change management if configured for this folder
        /// </summary>
        public DataChangeManagementConfiguration DataChangeManagementConfiguration {
            get;
            internal set;
        }

        /// <summary>
        /// The folder class of this folder.  This is a read-only property.
        /// </summary>
        public FolderClass FolderClass {
            get;
            internal set;
        }

        /// <summary>
        /// The additional field definitions configured for this folder
        /// </summary>
        public IList<ContactAdditionalFieldDefinition> AdditionalFieldDefinitions {
            get;
            set;
        }

        #region Overrides of DomainObject
        /// <summary>
        /// Raises PendingAction to Change if the base state, the FolderType or a non-null
        /// ContactTypeInformation reports a change. It never lowers the action, and it returns true
        /// only when the action ends as Change.
        /// </summary>
        public override bool IsUpdateNeeded() {
            if (base.IsUpdateNeeded()) {
                PendingAction = UpdateActionIndicator.Change;
            }
            // Requires FolderType to be set; a null FolderType throws a NullReferenceException
            // here.
            if (FolderType.IsUpdateNeeded()) {
                PendingAction = UpdateActionIndicator.Change;
            }
            if (ContactTypeInformation != null && ContactTypeInformation.IsUpdateNeeded()) {
                PendingAction = UpdateActionIndicator.Change;
            }
            // The flag descriptions are scanned only while nothing else has marked a change. The
            // loop stops at the first changed description, so later descriptions are not polled
            // once a change is found.
            if (PendingAction == UpdateActionIndicator.NoChange && m_flagDescriptions != null) {
                foreach (FlagDescription fd in m_flagDescriptions) {
                    if (fd.IsUpdateNeeded()) {
                        PendingAction = UpdateActionIndicator.Change;
                        break;
                    }
                }
            }
            if (PendingAction == UpdateActionIndicator.Change) {
                return true;
            }
            return false;
        }

        public override string ToString() {
            return Name;
        }
        #endregion

        internal override void ResetPendingAction() {
            // Clears the folder's own pending action and also its FolderType's, the same child
            // that IsUpdateNeeded consults.
            base.ResetPendingAction();
            FolderType.ResetPendingAction();
        }
        #region IModificationInfo Members

        /// <summary>
        /// Created and LastModified store their values through the inherited modification-info
        /// helpers rather than SetValue, and only API code can assign them.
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
