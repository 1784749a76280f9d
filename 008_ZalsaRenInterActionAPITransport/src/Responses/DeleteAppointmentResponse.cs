using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// DeleteAppointment Response
    /// </summary>
    [DataContract(Name = "DeleteAppointmentResponse", Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class DeleteAppointmentResponse : BaseResponse
    {
    }
}
