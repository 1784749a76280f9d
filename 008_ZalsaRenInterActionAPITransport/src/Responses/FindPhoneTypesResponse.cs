using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// The response for the FindPhoneTypes API operation.
    /// </summary>
    [DataContract(Name = "FindPhoneTypesResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class FindPhoneTypesResponse : BaseResponse
    {
        /// <summary>
        /// Gets or sets the phone types.
        /// </summary>
        /// <value>The phone types.</value>
        [DataMember(Order = 1, IsRequired = false)]
        public List<PhoneTypeData> PhoneTypes { get; set; }

        /// <summary>
        /// Returns null rather than zero when PhoneTypes is unset, so callers can tell a missing
        /// list from an empty one.
        /// </summary>
        public override int? GetItemCount()
        {
            return PhoneTypes?.Count;
        }
    }
}
