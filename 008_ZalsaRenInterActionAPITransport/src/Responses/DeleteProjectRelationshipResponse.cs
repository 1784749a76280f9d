using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// DeleteProjectRelationship Response
    /// </summary>
    [DataContract(Name = "DeleteProjectRelationshipResponse", Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class DeleteProjectRelationshipResponse : BaseResponse
    {
    }
}
