using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// DeleteRelationship Response
    /// </summary>
    [DataContract(Name = "DeleteRelationshipResponse", Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class DeleteRelationshipResponse : BaseResponse
    {
    }
}
