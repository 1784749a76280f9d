using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Find Activity Types Response
    /// </summary>
    [DataContract(Name = "FindActivityTypesResponse", Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class FindActivityTypesResponse : BaseResponse
    {
        /// <summary>
        /// ActivityTypes
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<ActivityTypeData> ActivityTypes { get; set; }

        /// <summary>
        /// Gets the count of items.
        /// </summary>
        /// <returns>item count</returns>
        public override int? GetItemCount()
        {
            // Counts only ActivityTypes; an unset list yields null through the conditional access
            // and an empty list yields 0.
            return ActivityTypes?.Count;
        }
    }
}
