using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// DeleteActivityType Response
    /// </summary>
    [DataContract(Name = "DeleteActivityTypeResponse", Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class DeleteActivityTypeResponse : BaseResponse
    {
    }
}
