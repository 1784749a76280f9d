using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Find Appointments Response
    /// </summary>
    [DataContract(Name = "FindAppointmentsResponse", Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class FindAppointmentsResponse : BaseResponse
    {
        /// <summary>
        /// Appointments
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<AppointmentData> Appointments { get; set; }

        /// <summary>
        /// Projects
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<ProjectData> Projects { get; set; }

        /// <summary>
        /// Originators
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<UserData> Originators { get; set; }

        /// <summary>
        /// Owners
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<UserData> Owners { get; set; }

        /// <summary>
        /// HasNextPage
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool HasNextPage { get; set; }

        /// <summary>
        /// TotalCount
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public int? TotalCount { get; set; }

        /// <summary>
        /// Gets the count of items.
        /// </summary>
        /// <returns>item count</returns>
        public override int? GetItemCount()
        {
            // Only Appointments are counted; Projects, Originators and Owners are lookups for
            // those appointments and are excluded, so two appointments with two owners still give
            // 2. A null Appointments list gives null whatever the paging flags say, and this
            // counts the page, not TotalCount.
            return Appointments?.Count;
        }
    }
}
