/*
 * Carries one page of activity contact records as a data contract, with the nullable TotalCount
 * and the HasNextPage flag; GetItemCount overrides the base response's count to report how many
 * records this page holds.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// FindActivityContacts Response
    /// </summary>
    [DataContract(Name = "FindActivityContactsResponse", Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class FindActivityContactsResponse : BaseResponse
    {
        /// <summary>
        /// ActivityContacts
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<ActivityContactInformationData> ActivityContacts { get; set; }

        /// <summary>
        /// TotalCount
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public int? TotalCount { get; set; }

        /// <summary>
        /// HasNextPage
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool HasNextPage { get; set; }

        /// <summary>
        /// Gets the count of items.
        /// </summary>
        /// <returns>item count</returns>
        public override int? GetItemCount()
        {
            // A null list, as when the member is absent from the message, gives null rather than
            // 0; an empty list gives 0.
            return ActivityContacts?.Count;
        }
    }
}
