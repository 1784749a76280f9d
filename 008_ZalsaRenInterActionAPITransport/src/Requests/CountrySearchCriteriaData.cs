/*
 * Carries optional filters for a country lookup as a data contract. Every member is optional, so a
 * caller sets only the fields it wants to match on, and any element missing from the message
 * leaves its property null.
 */
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Transport.Objects;


namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// The Country Search request
    /// </summary>
    [DataContract(Name = "CountrySearchCriteriaData", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class CountrySearchCriteriaData : TransportDataObject
    {

        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Name { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ISOCode { get; set; }

        /// <summary>
        /// Nullable, so an omitted flag deserializes to null rather than false.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IncludeInactive { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? StartsWithSearch { get; set; }

    }
}
