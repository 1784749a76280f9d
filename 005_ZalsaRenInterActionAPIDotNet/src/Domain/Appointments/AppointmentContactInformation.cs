using System;

using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Appointments
{
    /// <summary>
    /// Information about a Contact as it relates to an Appointment.
    /// </summary>
    public class AppointmentContactInformation
        : DomainObject
    {
        /// <summary>
        /// The Id of the Contact who is participating in the Appointment.
        /// </summary>
        public Interface.Foundation.Common.DomainId ContactId { get; set; } = null;


        /// <summary>
        /// The ExternalId of the Contact who is participating in the Appointment.
        /// Identifies the same contact as the ContactId property.
        /// </summary>
        public string ExternalId { get; set; } = null;


        /// <summary>
        /// Users formatted name for the contact.
        /// </summary>
        public string DisplayName { get; set; } = null;


        /// <summary>
        /// Type of Contact based on the entity type indicator on the Contact and the domain objects to which the Contact is related.
        /// </summary>
        public ContactEntityTypeIndicator ContactEntityType { get; set; }


        /// <summary>
        /// State of the Contact in the context of the Domain for Appointments.
        /// </summary>
        public ContactStateIndicator? ContactState { get; set; } = null;


        /// <summary>
        /// Primary email of Contact.
        /// </summary>
        public string PrimaryEmail { get; set; } = null;


        /// <summary>
        /// Id of company for contact. Will be null if contact is a firm/company.
        /// </summary>
        public Interface.Foundation.Common.DomainId CompanyId { get; set; } = null;


        /// <summary>
        /// Name of company of contact.
        /// </summary>
        public string CompanyName { get; set; } = null;


        /// <summary>
        /// State of the Contact's Company relative to this Appointment.
        /// </summary>
        public ContactStateIndicator? CompanyContactState { get; set; } = null;


        /// <summary>
        /// The date and time when the contact was added to the appointment.
        /// </summary>
        public DateTime? ContactAddedToAppointmentDateTime { get; set; } = null;


        /// <summary>
        /// Contact information. Will be null unless the appointment service request asks for the information to be included.
        /// See <see cref="AppointmentContactParticipationInformation"/> for details on requests.
        /// </summary>
        public Contact Contact { get; set; } = null;


        /// <summary>
        /// Null means the restriction state was not reported, as distinct from false.
        /// </summary>
        public bool? IsRestrictedContact { get; set; } = null;
    }
}
