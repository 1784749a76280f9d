using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Delete UnlinkedAttendee Response
    /// </summary>
    [DataContract(Name = "DeleteUnlinkedAttendeeResponse",
        Namespace = "http://contacts-crm.example/v6.1/API/Transport")]
    public class DeleteUnlinkedAttendeeResponse : BaseResponse
    {
    }
}
