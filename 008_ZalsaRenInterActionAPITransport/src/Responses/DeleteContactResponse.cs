using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// DeleteContact Response
    /// </summary>
    [DataContract(Name = "DeleteContactResponse", Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class DeleteContactResponse : BaseResponse
    {
    }
}
