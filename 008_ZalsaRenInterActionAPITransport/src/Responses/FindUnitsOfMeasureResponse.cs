using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Find Units of Measure Response
    /// </summary>
    [DataContract(Name = "FindUnitsOfMeasureResponse", Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class FindUnitsOfMeasureResponse : BaseResponse
    {
        /// <summary>
        /// UnitsOfMeasure
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<UnitOfMeasureData> UnitsOfMeasure { get; set; }

        /// <summary>
        /// Gets the count of items.
        /// </summary>
        /// <returns>item count</returns>
        public override int? GetItemCount()
        {
            // Counts only UnitsOfMeasure; null propagates through the conditional access, so an
            // unset list reports null while an empty list reports 0.
            return UnitsOfMeasure?.Count;
        }
    }
}
