using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Close session response
    /// </summary>
    [DataContract(Name = "CloseSessionResponse", Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class CloseSessionResponse : BaseResponse
    {
    }
}
