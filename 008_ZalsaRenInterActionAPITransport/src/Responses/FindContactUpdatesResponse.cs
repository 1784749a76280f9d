using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// FindContactUpdates Response
    /// </summary>
    [DataContract(Name = "FindContactUpdatesResponse",
        Namespace = "http://contacts-crm.example/v6.1/API/Transport")]
    public class FindContactUpdatesResponse : BaseResponse
    {
        /// <summary>
        /// TotalCount
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public int? TotalCount { get; set; }
    }
}
