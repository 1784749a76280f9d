namespace ZalsaRen.InterAction.API.Transport.Objects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// A container for storing folder security information as a group, or Accessor, and the related FolderAccessFlags. 
    /// Can be used in both sending and receiving.
    /// </summary>
    [DataContract(Namespace = Namespaces.API)]
    public class FolderAccessorWithFlagsData : TransportDataObject
    {
        /// <summary>
        /// Gets or sets the UserGroupingAccessor.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public UserGroupingData UserGroupingAccessor { get; set; }

        /// <summary>
        /// Gets or sets the AccessFlags.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public FolderAccessFlagsData AccessFlags { get; set; }

        /// <summary>
        /// Gets or sets a string that provides context around what instruction is to be performed in a server request.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string UpdateAction { get; set; }
    }
}
