/*
 * Extends BaseResponse with the appointment id as an optional string, which is null when the
 * message carries no such element.
 */
using System.Runtime.Serialization;


namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// AddAppointmentResponse
    /// </summary>
    [DataContract(Name = "AddAppointmentResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class AddAppointmentResponse : BaseResponse
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string AppointmentId { get; set; }
    }
}
