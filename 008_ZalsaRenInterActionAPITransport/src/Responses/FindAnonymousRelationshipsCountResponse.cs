using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Find Anonymous Relationships Count response
    /// </summary>
    [DataContract(Name = "FindAnonymousRelationshipsCountResponse",
        Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class FindAnonymousRelationshipsCountResponse : BaseResponse
    {
        /// <summary>
        /// count indicating anonymous relationships count
        /// </summary>
        [DataMember(EmitDefaultValue = true, IsRequired = false, Order = 1)]
        public int Count { get; set; }
    }
}
