using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// DeleteLogFiles Response
    /// </summary>
    [DataContract(Name = "DeleteLogFilesResponse", Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class DeleteLogFilesResponse : BaseResponse
    {
    }
}
