/*
 * Declares search criteria for electronic address types on top of BaseRequest: an optional id and
 * a nullable IncludeInactive switch.
 */
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    [DataContract(Name = TransportConstants.ElectronicAddressTypeSearchCriteriaDataName, Namespace = TransportConstants.TransportNamespace)]
    public class ElectronicAddressTypeSearchCriteriaData : BaseRequest
    {
        /// <summary>
        /// Optional; left null, the id filter is not set.
        /// </summary>
        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public string Id { set; get; }

        [DataMember(IsRequired = false, Order = TransportConstants.DefaultMessageMemberOrder)]
        public bool? IncludeInactive { set; get; }
    }
}
