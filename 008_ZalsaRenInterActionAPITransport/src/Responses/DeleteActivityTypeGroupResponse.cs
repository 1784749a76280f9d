using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// DeleteActivityTypeGroup Response
    /// </summary>
    [DataContract(Name = "DeleteActivityTypeGroupResponse", Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class DeleteActivityTypeGroupResponse : BaseResponse
    {
    }
}
