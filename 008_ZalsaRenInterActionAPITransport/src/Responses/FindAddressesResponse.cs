using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// Find addresses response
    /// </summary>
    [DataContract(Name = "FindAddressesResponse", Namespace = "http://contacts-crm.example/v1.0/API/Transport")]
    public class FindAddressesResponse : BaseResponse
    {
        /// <summary>
        /// Addresses
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public List<AddressData> Addresses { get; set; }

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
        /// Mailing Address
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public AddressData MailingAddress { get; set; }

        /// <summary>
        /// Gets the count of items.
        /// </summary>
        /// <returns>item count</returns>
        public override int? GetItemCount()
        {
            // Only the Addresses list is counted; MailingAddress is a separate single value and
            // adds nothing, so two addresses plus a mailing address give 2. A null list gives
            // null; the count is per page when HasNextPage is true.
            return Addresses?.Count;
        }
    }
}
