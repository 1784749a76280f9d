using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// ExecuteIAAppServerMethod Response
    /// </summary>
    [DataContract(Name = "ExecuteIAAppServerMethodResponse", Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class ExecuteIAAppServerMethodResponse : BaseResponse
    {
        /// <summary>
        /// XMLResult
        /// </summary>
        [DataMember(IsRequired=false, Order=1)]
        public string XMLResult { get; set; }
    }
}
