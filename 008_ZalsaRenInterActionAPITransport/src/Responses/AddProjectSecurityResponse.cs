using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Add Project Security Response
    /// </summary>
    [DataContract(Name = "AddProjectSecurityResponse",
        Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class AddProjectSecurityResponse : BaseResponse
    {
        /// <summary>
        /// Id
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)] public string Id { get; set; }
    }
}
