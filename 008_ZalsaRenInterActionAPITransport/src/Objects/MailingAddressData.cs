namespace ZalsaRen.InterAction.API.Transport.Objects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// A container for sending and receiving Mailing Address information to and from the API server, for use in platform consumers.
    /// </summary>
    [DataContract(Namespace = Namespaces.API)]
    public class MailingAddressData : TransportDataObject
    {
        /// <summary>
        /// Gets or sets the AddressId.
        /// </summary>
        [DataMember(Order = 1)]
        public string AddressId { get; set; }

        /// <summary>
        /// Gets or sets the ContactId.
        /// </summary>
        [DataMember(Order = 1)]
        public string ContactId { get; set; }

        /// <summary>
        /// Gets or sets the MailingAddressFolderId.
        /// </summary>
        [DataMember(Order = 1)]
        public string MailingAddressFolderId { get; set; }

        /// <summary>
        /// Gets or sets a string that provides context around what instruction is to be performed in a server request.
        /// </summary>
        [DataMember(Order = 1)]
        public string UpdateAction { get; set; }
    }
}
