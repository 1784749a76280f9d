using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Find Locales Response
    /// </summary>
    [DataContract(Name = "FindLocalesResponse", Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class FindLocalesResponse : BaseResponse
    {
        /// <summary>
        /// Locales
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<LocaleData> Locales { get; set; }

        /// <summary>
        /// Gets the count of items.
        /// </summary>
        /// <returns>item count</returns>
        public override int? GetItemCount()
        {
            // Returns null when Locales was never set and 0 for an empty list; there is no paging
            // or total here, so this count is the whole result the client sees.
            return Locales?.Count;
        }
    }
}
