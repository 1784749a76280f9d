namespace ZalsaRen.InterAction.API.Transport.Objects
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// A container for sending and receiving Group information to and from the API server, for use in the WCF API.
    /// </summary>
    [DataContract(Namespace = Namespaces.API)]
    public class GroupData : TransportDataObject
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
        /// Gets or sets EmailAddress.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string EmailAddress { get; set; }

        /// <summary>
        /// Gets or sets IsOwnedByActiveDirectory.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsOwnedByActiveDirectory { get; set; }

        /// <summary>
        /// Gets or sets LastEditId.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string LastEditId { get; set; }

        /// <summary>
        /// Gets or sets UserIds. Should be populated when constructing a group data object when updating group membership.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<string> UserIds { get; set; }

        /// <summary>
        /// Gets or sets a string that provides context around what instruction is to be performed in a server request.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string UpdateAction { get; set; }
    }
}
