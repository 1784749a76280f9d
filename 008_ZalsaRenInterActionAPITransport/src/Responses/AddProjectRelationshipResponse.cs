using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Adds project relationship response
    /// </summary>
    [DataContract(Name = "AddProjectRelationshipResponse",
        Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class AddProjectRelationshipResponse : BaseResponse
    {
    }
}
