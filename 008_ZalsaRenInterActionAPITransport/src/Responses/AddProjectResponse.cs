using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Add Project Response
    /// </summary>
    [DataContract(Name = "AddProjectResponse",
        Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class AddProjectResponse : BaseResponse
    {
        /// <summary>
        /// Id
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)] public string Id { get; set; }
    }
}
