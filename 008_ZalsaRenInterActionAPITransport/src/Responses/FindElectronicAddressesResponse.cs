/*
 * Returns the matched electronic addresses with paging data and a separate primary email entry,
 * all as optional data contract members.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    [DataContract(Name = "FindElectronicAddressesResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class FindElectronicAddressesResponse : BaseResponse
    {
        [DataMember(Order = 1, IsRequired = false)]
        public List<ElectronicAddressData> ElectronicAddresses { get; set; }
        [DataMember(Order = 1, IsRequired = false)]
        public int? TotalCount { get; set; }
        /// <summary>
        /// A single object that is not part of the list count; stays null when the element is
        /// absent.
        /// </summary>
        [DataMember(Order = 1, IsRequired = false)]
        public ElectronicAddressData PrimaryEmail { get; set; }
        /// <summary>
        /// A missing element deserializes as false, the same as an explicit last page.
        /// </summary>
        [DataMember(Order = 1, IsRequired = false)]
        public bool HasNextPage { get; set; }

        public override int? GetItemCount()
        {
            // Null when ElectronicAddresses was not sent.
            return ElectronicAddresses?.Count;
        }
    }
}
