using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// DeleteCustomEntity Response
    /// </summary>
    [DataContract(Name = "DeleteCustomEntityResponse", Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class DeleteCustomEntityResponse : BaseResponse
    {
    }
}
