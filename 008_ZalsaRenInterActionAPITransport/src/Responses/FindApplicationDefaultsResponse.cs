using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Find application default values
    /// </summary>
    [DataContract(Name = "FindApplicationDefaultsResponse",
        Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class FindApplicationDefaultsResponse : BaseResponse
    {
        /// <summary>
        /// List of default values
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<ApplicationDefaultData> ApplicationDefaults { get; set; }

        /// <summary>
        /// Gets the count of items.
        /// </summary>
        /// <returns>item count</returns>
        public override int? GetItemCount()
        {
            // Counts only ApplicationDefaults; null means the list was never set, while an empty
            // list gives 0, and callers should not read null as zero defaults.
            return ApplicationDefaults?.Count;
        }
    }
}
