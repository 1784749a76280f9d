using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Delete Task Response
    /// </summary>
    [DataContract(Name = "DeleteTaskResponse",
        Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class DeleteTaskResponse : BaseResponse
    {
    }
}
