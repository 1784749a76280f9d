using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Delete Milestone Response
    /// </summary>
    [DataContract(Name = "DeleteMilestoneResponse",
        Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class DeleteMilestoneResponse : BaseResponse
    {
    }
}
