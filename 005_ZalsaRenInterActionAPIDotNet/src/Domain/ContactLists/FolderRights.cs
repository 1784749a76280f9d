using System;

namespace ZalsaRen.InterAction.API.DotNet.Domain.ContactLists
{
    /// <summary>
    /// This class is responsible to identify the info related to the Rights of the logged in User on the Folder)
    ///  For example: For a given Folder this folder do we have rights to Delete the contact from the folder,
    ///  Link to a new Contact etc.
    /// </summary>
    public class FolderRights : ICloneable
    {
        #region Constructors
        /// <summary>
        /// Default Constructor.
        /// </summary>
        public FolderRights()
        {
            // Both groups are created up front so callers can set flags without null checks. Every
            // flag starts false, so a new instance grants nothing.
            ContactData = new ContactDataAccess();
            FolderManagement = new FolderManagementAccess();
        }
        #endregion

        #region FieldsAndProperties
        /// <summary>
        /// Define Access Control  related to contact data in a SourceContactList.
        /// </summary>
        public ContactDataAccess ContactData { get; private set; }        
        /// <summary>
        /// Define Access Control related to the SourceContactList itself.
        /// </summary>
        public FolderManagementAccess FolderManagement { get; private set; }
        
        
        
        // === COLLECTION ACTIONS === //
        
        /// <summary>
        /// This property specifies whether you have permission to administrate the SourceContactList, including
        /// the list of accessing users and the type of permission that they are assigned.
        /// </summary>
        public Boolean IsFolderAdministrationAllowed { get; set; }
        
        /// <summary>
        /// This property specifies whether you have permission to view contacts this SourceContactList.
        /// </summary>
        public Boolean IsReadAllowed { get; set; }
        
        /// <summary>
        /// This property specifies whether you have permission to add contact in the SourceContactList. 
        /// </summary>
        public Boolean IsAddContactAllowed { get; set; }
        
        /// <summary>
        /// This property specifies whether you have permission to Delete contacts from the SourceContactList. 
        /// </summary>
        public Boolean IsDeleteContactAllowed { get; set; }
        
        /// <summary>
        /// This property specifies whether you have permission to Copy a contact to the "Into" side of the 
        /// SourceContactList for other contacts. (For example CaseContact Into Witness)
        /// </summary>
        public Boolean IsLinkIntoAllowed { get; set; }
        
        /// <summary>
        /// This property specifies whether you have permission to Copy a contact to the "From" side of the 
        /// SourceContactList for other contacts. (For example : AttorneyContact From CaseContact)
        /// </summary>
        public Boolean IsLinkFromAllowed { get; set; }
        
        /// <summary>
        /// This property specifies whether you have permission to add a user flag to a contact in this SourceContactList,
        /// </summary>
        public Boolean IsSetFlagAllowed { get; set; }
        
        /// <summary>
        /// This property specifies whether you have permission to Delete a user flag from a contact in this SourceContactList, 
        /// </summary>
        public Boolean IsClearFlagAllowed { get; set; }
        #endregion

        #region PublicMethods                
        /// <summary>
        /// This method has been used internally to get a copy of the FolderRights
        /// </summary>
        /// <returns></returns>
        public virtual object Clone()
        {
            // MemberwiseClone is shallow. The copy shares the same ContactData and
            // FolderManagement objects, so changing a flag in either group through the copy also
            // changes it on the original. Only the top-level Boolean flags are independent.
            return MemberwiseClone();
        }
        #endregion

        #region ContactDataAccess sub-class

        /// <summary>
        /// This class is responsible to hold all the Access rights related to operations access Data contact.
        /// </summary>
        public class ContactDataAccess
        {
            /// <summary>
            /// Specifies wheter you can update the list of addresess associated with any of the contacts in the SourceContactList.
            /// </summary>
            public Boolean IsAddAddressesAllowed { get; set; }
            /// <summary>
            /// Specifies whether you have permission to add a phone number for any of the contacts in the SourceContactList.
            /// </summary>
            public Boolean IsAddPhonesAllowed { get; set; }
            /// <summary>
            /// Specifies whether you have permission to add Electronic addresses to any of the COntacts in the SourceCOntactList.
            /// </summary>
            public Boolean IsAddElectronicAddressesAllowed { get; set; }
            /// <summary>
            /// Specifies whether you have permission to add related COntacts on a Contact in the Source Contact List.
            /// </summary>
            public Boolean IsAddRelatedContactsAllowed { get; set; }
            /// <summary>
            /// Specifies whether you have permission to add Activities regarding a contact in this SourceContactList.
            /// </summary>
            public Boolean IsAddActivitiesAllowed { get; set; }
            /// <summary>
            /// Specifies whether you have permission to add a classification for any of the contacts in the SourceContactList.
            /// </summary>
            public Boolean IsAddClassificationsAllowed { get; set; }
            /// <summary>
            /// Specifies wheter you can update the contact name(s) of any of the contacts in the SourceContactList.
            /// </summary>
            public Boolean IsEditContactNameAllowed { get; set; }
            /// <summary>
            /// Specifies whether you have permission to edit the company association of a user contact in this SourceContactList.
            /// </summary>
            public Boolean IsEditCompanyAssocationAllowed { get; set; }
            /// <summary>
            /// Specifies whether you have permission to edit an address in any of the contacts in the SourceContactList.
            /// </summary>
            public Boolean IsEditAddressesAllowed { get; set; }
            /// <summary>
            /// Specifies whether you have permission to edit a phone entry in any of the contacts in the SourceContactList.
            /// </summary>
            public Boolean IsEditPhonesAllowed { get; set; }
            /// <summary>
            /// Specifies whether you have permission to edit an Electronic address in any of the contacts in the SourceContactList.
            /// </summary>
            public Boolean IsEditElectronicAddressesAllowed { get; set; }
            /// <summary>
            /// Specifies whether you have permission to edit related contacts on a contact in the SourceContactList.
            /// </summary>
            public Boolean IsEditRelatedContactsAllowed { get; set; }
            /// <summary>
            /// Specifies wheter you have permission to edit Notes for any of the contacts in the SourceContactList.
            /// </summary>
            public Boolean IsEditNotesAllowed { get; set; }
            /// <summary>
            /// Specifies whether you have permission to edit additional fields for any of the contacts in the SourceContactList.
            /// </summary>
            public Boolean IsEditAdditionalFieldsAllowed { get; set; }
            /// <summary>
            /// Specifies whether you have permission to edit the properties of Activities regarding a contact in the SourceContactLIst.
            /// </summary>
            public Boolean IsEditActivitiesAllowed { get; set; }
            /// <summary>
            /// Specifies wheter you have permission to delete addresses for any of the contacts in the SourceContactList.
            /// </summary>
            public Boolean IsDeleteAddressesAllowed { get; set; }
            /// <summary>
            /// Specifies wheter you have permission to delete phone numbers for any of the contacts in the SourceContactList.
            /// </summary>
            public Boolean IsDeletePhonesAllowed { get; set; }
            /// <summary>
            /// Specifies wheter you have permission to delete electronic addresses for any of the contacts in the SourceContactList.
            /// </summary>
            public Boolean IsDeleteElectronicAddressesAllowed { get; set; }
            /// <summary>
            /// Specifies whether you have permission to delete related contacts from any of the contacts in the SOurceContactList.
            /// </summary>
            public Boolean IsDeleteRelatedContactsAllowed { get; set; }
            /// <summary>
            /// Specifies whether you have permission to delete Activities regarding a contact in the SourceContact.
            /// </summary>
            public Boolean IsDeleteActivitiesAllowed { get; set; }
            /// <summary>
            /// Specifies whether you have permission to delete a classification for any of the contacts in the SourceContactList.
            /// </summary>
            public Boolean IsDeleteClassificationsAllowed { get; set; }
        }
        #endregion

        #region FolderManagementAccess class

        /// <summary>
        /// Defines Access Control related to the SourceContactList itself
        /// </summary>
        public class FolderManagementAccess
        {
            ///<summary>
            ///Specifies whether you have permission to edit the name and settings of a SourceContactList
            ///</summary>
            public Boolean IsEditFolderNameAndSettingsAllowed { get; set; }
            ///<summary>
            ///Specifies whether you have permission to add additional field definitions to a SourceContactList
            ///</summary>
            public Boolean IsAddAdditionalFieldDefinitionsAllowed { get; set; }
            ///<summary>
            ///Specifies whether you have permission to add classification definitions to a SourceContactList
            ///</summary>
            public Boolean IsAddClassificationDefinitionsAllowed { get; set; }
            ///<summary>
            ///Specifies whether you have permission to edit additional field definitions of a SourceContactList
            ///</summary>
            public Boolean IsEditAdditionalFieldDefinitionsAllowed { get; set; }
            ///<summary>
            ///Specifies whether you have permission to edit classification definitions of a SourceContactList
            ///</summary>
            public Boolean IsEditClassificationDefinitionsAllowed { get; set; }
            ///<summary>
            ///Specifies whether you have permission to delete additional field definitions of a SourceContactList
            ///</summary>
            public Boolean IsDeleteAdditionalFieldDefinitionsAllowed { get; set; }
            ///<summary>
            ///Specifies whether you have permission to delete classification definitions of a SourceContactList
            ///</summary>
            public Boolean IsDeleteClassificationDefinitionsAllowed { get; set; }
        }
        #endregion
    }
}
