using System.Runtime.Serialization;


namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// The AddContactsToAppointment response
    /// </summary>
    [DataContract(Name = "AddContactsToAppointmentResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class AddContactsToAppointmentResponse : BaseResponse
    {

    }
}
