using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    /// <summary>
    /// Represents Extended properties for a contact type.
    /// </summary>
    [DataContract(Name="ContactTypeExtendedData", Namespace = Constants.NamespaceData)]
    public class ContactTypeExtendedData : TransportDataObject
    {
        /// <summary>
        /// Gets or sets the ID of the contact type.
        /// </summary>
        [DataMember(Order=1)]
        public string ContactTypeId { get; set; }
        /// <summary>
        /// Gets or sets the plural name for a type of contact.
        /// </summary>
        [DataMember(Order=1)]
        public string PluralName { get; set; }
        /// <summary>
        /// Gets or sets whether or not users can create new contacts of this contact type.
        /// </summary>
        [DataMember(Order=1)]
        public bool IsAvailableOnNew { get; set; }
        /// <summary>
        /// Gets or sets the number that determines where this contact type will appear in lists of contact types.
        /// </summary>
        [DataMember(Order=1)]
        public int DisplayOrder { get; set; }
        /// <summary>
        /// Gets or sets the singular name for this contact type.
        /// </summary>
        [DataMember(Order=1)]
        public string SingularName { get; set; }
        /// <summary>
        /// Gets or sets whether or not appointments associated with any contact with this contact type are
        /// one-way synchronized with appointments in the CMS.
        /// </summary>
        [DataMember(Order=1)]
        public bool AutomaticallySyncAppointments { get; set; }
    }
}
