using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Responses
{
    /// <summary>
    /// The response for the FindElectronicAddressTypes API operation.
    /// </summary>
    [DataContract(Name = "FindElectronicAddressTypesResponse", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class FindElectronicAddressTypesResponse : BaseResponse
    {
        /// <summary>
        /// Gets or sets the electronic address types.
        /// </summary>
        /// <value>The electronic address types.</value>
        [DataMember(Order = 1, IsRequired = false)]
        public List<ElectronicAddressTypeData> ElectronicAddressTypes { get; set; }

        /// <summary>
        /// Null when ElectronicAddressTypes is null, so an absent list is not reported as zero
        /// items.
        /// </summary>
        public override int? GetItemCount()
        {
            return ElectronicAddressTypes?.Count;
        }
    }
}
