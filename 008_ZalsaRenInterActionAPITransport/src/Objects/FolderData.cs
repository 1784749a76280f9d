namespace ZalsaRen.InterAction.API.Transport.Objects
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// A container for sending and receiving Folder information to and from the API server, for use in platform consumers.
    /// </summary>
    [DataContract(Namespace = Namespaces.API)]
    public class FolderData : TransportDataObject
    {        
        /// <summary>
        /// Gets or sets OwnerId.
        /// </summary>        
        [DataMember(Order = 1)]
        public string OwnerId { get; set; }

        /// <summary>
        /// Gets or sets PersonCompanyAllowed.
        /// </summary>     
        [DataMember(Order = 1)]
        public string PersonCompanyAllowed { get; set; }

        /// <summary>
        /// Gets or sets Name.
        /// </summary>          
        [DataMember(Order = 1)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets Description.
        /// </summary>    
        [DataMember(Order = 1)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets FolderTypeId.
        /// </summary>    
        [DataMember(Order = 1)]
        public string FolderTypeId { get; set; }

        /// <summary>
        /// Gets or sets FolderClassId.
        /// </summary>    
        [DataMember(Order = 1)]
        public string FolderClassId { get; set; }

        /// <summary>
        /// Gets or sets IsEnterpriseFolder.
        /// </summary>    
        [DataMember(Order = 1)]
        public bool IsEnterpriseFolder { get; set; }

        /// <summary>
        /// Gets or sets IsFlagUsed.
        /// </summary>    
        [DataMember(Order = 1)]
        public bool IsFlagUsed { get; set; }

        /// <summary>
        /// Gets or sets FlagDescription.
        /// </summary>  
        [DataMember(Order = 1)]
        [Obsolete("Flag descriptions are found in the FlagDescritpions property")]
        public string FlagDescription { get; set; }

        /// <summary>
        /// Gets or sets FlagDescriptions.
        /// </summary>
        [DataMember(Order = 1, IsRequired = false)]
        public List<FlagDescriptionData> FlagDescriptions { get; set; }

        /// <summary>
        /// Gets or sets DefaultFlagIndicator.
        /// </summary>
        [DataMember(Order = 1, IsRequired = false)]
        public string DefaultFlagIndicator { get; set; }

        /// <summary>
        /// Gets or sets IsInitiallyFlagged.
        /// </summary>    
        [DataMember(Order = 1)]
        public bool IsInitiallyFlagged { get; set; }

        /// <summary>
        /// Gets or sets IsFrequentlyUsed.
        /// </summary>  
        [DataMember(Order = 1)]
        public bool? IsFrequentlyUsed { get; set; }

        /// <summary>
        /// Gets or sets IsDataChangeManagementConfigured.
        /// </summary> 
        [DataMember(Order = 1)]
        public bool IsDataChangeManagementConfigured { get; set; }

        /// <summary>
        /// Gets or sets IsDataChangeManagementApplied.
        /// </summary>
        [DataMember(Order = 1)]
        public bool IsDataChangeManagementApplied { get; set; }

        /// <summary>
        /// Gets or sets ContactTypeReferenceId.
        /// </summary>
        [DataMember(Order = 1)]
        public string ContactTypeReferenceId { get; set; }

        /// <summary>
        /// Gets or sets IsAudited.
        /// </summary>
        [DataMember(Order = 1)]
        public bool IsAudited { get; set; }

        /// <summary>
        /// Non-nullable like the other flags here, so an unset value is sent as false, unlike
        /// IsFrequentlyUsed and AllowEdit, which can be null.
        /// </summary>
        [DataMember(Order = 1)]
        public bool IsSystem { get; set; }

        /// <summary>
        /// Gets or sets LastEditDateTime.
        /// </summary>
        [DataMember(Order = 1)]
        public string LastEditDateTime { get; set; }

        /// <summary>
        /// Gets or sets LastEditId.
        /// </summary>
        [DataMember(Order = 1)]
        public string LastEditId { get; set; }

        /// <summary>
        /// Gets or sets CreateDateTime.
        /// </summary>
        [DataMember(Order = 1)]
        public string CreateDateTime { get; set; }

        /// <summary>
        /// Gets or sets CreateId.
        /// </summary>
        [DataMember(Order = 1)]
        public string CreateId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether AllowEdit.
        /// </summary>
        [DataMember(Order = 1)]
        public bool? AllowEdit { get; set; }

        /// <summary>
        /// Gets or sets IsExternalSystemManaged.
        /// </summary>
        [DataMember(Order = 1)]
        public bool IsExternalSystemManaged { get; set; }

        /// <summary>
        /// Gets or sets ExternalSystemId.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string ExternalSystemId { get; set; }

        /// <summary>
        /// Gets or sets ExternalSystemSourceId.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string ExternalSystemSourceId { get; set; }

        /// <summary>
        /// Gets or sets the ContactTypeExtended dictionary.
        /// </summary>      
        [DataMember(Order = 1)]
        public ContactTypeExtendedData ContactTypeExtended { get; set; }

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        [DataMember(Order = 1)]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets a string that provides context around what instruction is to be performed in a server request.
        /// </summary>
        [DataMember(Order = 1)]
        public string UpdateAction { get; set; }

        /// <summary>
        /// Gets or sets DataChangeManagementConfiguration
        /// </summary>      
        [DataMember(Order = 1)]
        public DataChangeManagementFolderConfigurationData DataChangeManagementConfiguration { get; set; }

        /// <summary>
        /// Gets or sets the Additional Field Definitions Collection.
        /// </summary>      
        [DataMember(Order = 1)]
        public List<ContactAdditionalFieldDefinitionData> AdditionalFieldDefinitions { get; set; }
    }
}
