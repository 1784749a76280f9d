namespace ZalsaRen.InterAction.API.Transport.Objects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// A container for sending and receiving information regarding folder types to and from the API Server, for use in the REST API.
    /// </summary>
    [DataContract(Namespace = Namespaces.API)]
    public class FolderTypeData : TransportDataObject
    {
        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets IsActive.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsActive { get; set; }

        /// <summary>
        /// Gets or sets GroupingForFolderCreation.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public UserGroupingData GroupingForFolderCreation { get; set; }

        /// <summary>
        /// Gets or sets IsEnterpriseFolder.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsEnterpriseFolder { get; set; }

        /// <summary>
        /// Gets or sets IsLargeFolder.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsLargeFolder { get; set; }

        /// <summary>
        /// Gets or sets IsProject.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsProject { get; set; }

        /// <summary>
        /// Gets or sets FolderClassId.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string FolderClassId { get; set; }

        /// <summary>
        /// Gets or sets DisplayOrder.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string DisplayOrder { get; set; }
        
        /// <summary>
        /// Gets or sets a string that provides context around what instruction is to be performed in a server request.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string UpdateAction { get; set; }

        /// <summary>
        /// Gets or sets a value determining if the folder type is a system type
        /// </summary>
        [DataMember(Order = 1)]
        public bool IsSystem { get; set; }
    }
}
