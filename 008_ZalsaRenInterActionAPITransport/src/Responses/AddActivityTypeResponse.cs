/*
 * Extends BaseResponse with the optional string id of the added activity type, which is null when
 * not sent.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Name = "AddActivityTypeResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class AddActivityTypeResponse: BaseResponse
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string ActivityTypeId { get; set; }
    }
}
