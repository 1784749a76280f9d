using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    /// <seealso cref="ZalsaRen.InterAction.API.Common.Transport.DataContracts.Interface.ITransportDataObject" />
    [DataContract(Name = "UnlinkedAttendeeData", Namespace = "http://www.interaction.com/v6.1/API/Transport")]
    public class UnlinkedAttendeeData : TransportDataObject
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }
        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        /// <value>
        /// The display name.
        /// </value>
        [DataMember(IsRequired = false, Order = 1)]
        public string DisplayName { get; set; }
        /// <summary>
        /// Gets or sets the electronic address.
        /// </summary>
        /// <value>
        /// The electronic address.
        /// </value>
        [DataMember(IsRequired = false, Order = 1)]
        public string ElectronicAddress { get; set; }
        /// <summary>
        /// Gets or sets the external identifier.
        /// </summary>
        /// <value>
        /// The external identifier.
        /// </value>
        [DataMember(IsRequired = false, Order = 1)]
        public string ExternalId { get; set; }
        /// <summary>
        /// Gets or sets the reason indicator.
        /// </summary>
        /// <value>
        /// The reason indicator.
        /// </value>
        [DataMember(IsRequired = false, Order = 1)]
        public string ReasonIndicator { get; set; }
        /// <summary>
        /// Gets or sets the create date time.
        /// </summary>
        /// <value>
        /// The create date time.
        /// </value>
        [DataMember(IsRequired = false, Order = 1)]
        public string CreateDateTime { get; set; }
        /// <summary>
        /// Gets or sets the create identifier.
        /// </summary>
        /// <value>
        /// The create identifier.
        /// </value>
        [DataMember(IsRequired = false, Order = 1)]
        public string CreateId { get; set; }
        /// <summary>
        /// Gets or sets the last edit date time.
        /// </summary>
        /// <value>
        /// The last edit date time.
        /// </value>
        [DataMember(IsRequired = false, Order = 1)]
        public string LastEditDateTime { get; set; }
        /// <summary>
        /// Gets or sets the last edit identifier.
        /// </summary>
        /// <value>
        /// The last edit identifier.
        /// </value>
        [DataMember(IsRequired = false, Order = 1)]
        public string LastEditId { get; set; }
    }
}
