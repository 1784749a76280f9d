using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Find Appointment Contacts Response
    /// </summary>
    [DataContract(Name = "FindAppointmentContactsResponse",
        Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class FindAppointmentContactsResponse : BaseResponse
    {
        /// <summary>
        /// Appointment Contacts
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<AppointmentContactInformationData> AppointmentContacts { get; set; }

        /// <summary>
        /// Total Count
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public int? TotalCount { get; set; }

        /// <summary>
        /// HasNextPage
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool HasNextPage { get; set; }
        
        /// <summary>
        /// Gets the count of items.
        /// </summary>
        /// <returns>item count</returns>
        public override int? GetItemCount()
        {
            // Counts the AppointmentContacts in this page only; with paging, TotalCount may exceed
            // it, for example 10 returned of 42 with HasNextPage true. A null list gives null.
            return AppointmentContacts?.Count;
        }
    }
}
