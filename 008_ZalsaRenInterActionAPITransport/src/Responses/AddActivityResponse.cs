/*
 * Returns the id of the added activity as an optional string, alongside whatever BaseResponse
 * carries.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Name = "AddActivityResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class AddActivityResponse : BaseResponse
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string ActivityId { get; set; }
    }
}
