using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Find countries Response
    /// </summary>
    [DataContract(Name = "FindCountriesResponse", Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class FindCountriesResponse : BaseResponse
    {
        /// <summary>
        /// Countries
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<CountryData> Countries { get; set; }

        /// <summary>
        /// TotalCount
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public int? TotalCount { get; set; }

        /// <summary>
        /// Gets the count of items.
        /// </summary>
        /// <returns>item count</returns>
        public override int? GetItemCount()
        {
            // Counts only the Countries returned here, which may be fewer than TotalCount; the two
            // are separate values. A null list gives null and an empty list gives 0.
            return Countries?.Count;
        }
    }
}
