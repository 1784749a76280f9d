using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Response object for posting usage requests.
    /// </summary>
    [GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name = "UsageResponse", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class UsageResponse : BaseResponse
    {
        /// <summary>
        /// The id of the batch that was created.
        /// </summary>
        [DataMemberAttribute(IsRequired = false, Order = 1)]
        public Guid BatchId { get; set; }
    }
}
