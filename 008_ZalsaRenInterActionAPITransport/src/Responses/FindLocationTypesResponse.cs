/*
 * Carries the location types returned by a search; GetItemCount reports how many came back.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Name = "FindLocationTypesResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class FindLocationTypesResponse : BaseResponse
    {
        [DataMember(Order = 1, IsRequired = false)]
        public List<LocationTypeData> LocationTypes { get; set; }

        public override int? GetItemCount()
        {
            // An absent list yields null rather than 0.
            return LocationTypes?.Count;
        }
    }
}
