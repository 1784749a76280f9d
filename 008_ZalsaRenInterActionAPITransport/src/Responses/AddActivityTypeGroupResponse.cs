/*
 * Extends BaseResponse with the id of the added activity type group. That id may be absent from
 * the message, in which case it stays null.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// AddActivityTypeGroupResponse
    /// </summary>
    [DataContract(Name = "AddActivityTypeGroupResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class AddActivityTypeGroupResponse : BaseResponse
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string ActivityTypeGroupId { get; set; }
    }
}
