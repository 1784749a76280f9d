using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// AddRelationship response.
    /// </summary>
    [DataContract(Name = "AddRelationshipResponse",
        Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class AddRelationshipResponse : BaseResponse
    {
        /// <summary>
        /// RelationshipId
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string RelationshipId { get; set; }
    }
}
