/*
 * Carries optional filters for a language lookup as a data contract. Every member shares Order 1,
 * so DataContractSerializer writes them alphabetically by name. A missing element leaves its
 * property null.
 */
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Runtime.Serialization;


namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// The request to Find Language.
    /// </summary>
    [DataContract(Name = "LanguageSearchCriteriaData", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class LanguageSearchCriteriaData : TransportDataObject
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string IsoCode { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string LocalName { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string EnglishName { get; set; }

        /// <summary>
        /// Nullable, so an absent element deserializes to null instead of false, and an explicit
        /// false stays distinct from it.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsActive { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? StartsWithSearch { get; set; }

    }
}
