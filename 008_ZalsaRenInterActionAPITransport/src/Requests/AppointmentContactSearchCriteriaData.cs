using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// Criteria used in searching Appointment's Contacts
    /// </summary>
    [DataContract(Name = "AppointmentContactSearchCriteriaData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class AppointmentContactSearchCriteriaData : TransportDataObject
    {
        #region DataMembers

        /// <summary>
        /// Used to specify the Appointment ID to which the Contacts are related 
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string AppointmentId { get; set; }

        #endregion
    }
}
