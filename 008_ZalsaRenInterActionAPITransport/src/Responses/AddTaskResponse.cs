using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Add Task Response
    /// </summary>
    [DataContract(Name = "AddTaskResponse",
        Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class AddTaskResponse : BaseResponse
    {
        /// <summary>
        /// TaskId
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string TaskId { get; set; }
    }
}
