using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// DeleteActivity Response
    /// </summary>
    [DataContract(Name = "DeleteActivityResponse", Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class DeleteActivityResponse : BaseResponse
    {
    }
}
