#region Using Directives

using System.Runtime.Serialization;

using ZalsaRen.InterAction.API.Common;
#endregion

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    /// <summary>
    /// The data object that represents the contact information.
    /// </summary>
    [DataContract(Namespace = Constants.NamespaceTransport, Name = "AppointmentContactInformationData")]
    public class AppointmentContactInformationData : TransportDataObject
    {
        /// <summary>
        /// Gets or sets the contact id.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string ContactId { get; set; }

        /// <summary>
        /// Gets or sets the external Id.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string ExternalId { get; set; }

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the contact entity type.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string ContactEntityType { get; set; }

        /// <summary>
        /// Gets or sets the contact state.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string ContactState { get; set; }

        /// <summary>
        /// Gets or sets the primary email.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string PrimaryEmail { get; set; }

        /// <summary>
        /// Indicates whether the contact is restricted.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsRestrictedContact;

        /// <summary>
        /// Gets or sets the company ID.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string CompanyId { get; set; }

        /// <summary>
        /// Gets or sets the company name.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string CompanyName { get; set; }

        /// <summary>
        /// Gets or sets the company contact state.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string CompanyContactState { get; set; }

        /// <summary>
        /// Gets or sets the Contact Data.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public ContactData Contact;

        /// <summary>
        /// Gets or sets the ContactAddedToAppointment.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string ContactAddedToAppointmentDateTime { get; set; }
    }
}
