namespace ZalsaRen.InterAction.API.Transport.Objects
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// A container for sending and receiving Folder Access Rights information to and from the API server, for use in platform consumers.
    /// </summary>
    [DataContract(Namespace = Namespaces.API)]
    public class FolderAccessRightsData : TransportDataObject
    {
        /// <summary>
        /// Gets or sets the AccessRightsList
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<FolderAccessorWithFlagsData> AccessRightsList { get; set; }
    }
}
