using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// The available options for the resultant return set of Appointments.
    /// </summary>
    [DataContract(Name = "AppointmentContactReturnOptionsData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class AppointmentContactReturnOptionsData : ReturnOptionsData
    {
        /// <summary>
        /// To return the Appointments' Contacts or not; where TRUE means to include them.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool IncludeContacts { get; set; }

        /// <summary>
        /// Contact limited data return options.
        /// </summary>
        [DataMember(Order = 1)]
        public ContactLimitedReturnOptionsData ContactReturnOptions { get; set; }
    }
}
