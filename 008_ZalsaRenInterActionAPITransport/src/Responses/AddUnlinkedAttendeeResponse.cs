using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Add Unlinked Activity Attendee Response
    /// </summary>
    [DataContract(Name = "AddUnlinkedAttendeeResponse",
        Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class AddUnlinkedAttendeeResponse : BaseResponse
    {
        /// <summary>
        /// UnlinkedAttendeeId
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string UnlinkedAttendeeId { get; set; }
    }
}
