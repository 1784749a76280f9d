/*
 * Carries one electronic address type record between client and API server as a data contract;
 * every member has Order 1, so the serializer writes them in alphabetical order.
 */
namespace ZalsaRen.InterAction.API.Transport.Objects
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = Namespaces.API)]
    public class ElectronicAddressTypeData : TransportDataObject
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Name { get; set; }

        /// <summary>
        /// Nullable, so an absent value stays null instead of reading as false.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsActive { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public int? WeightedOrder { get; set; }
        
        [DataMember(IsRequired = false, Order = 1)]
        public string UpdateAction { get; set; }

        [DataMember(Order = 1)]
        public bool IsSystem { get; set; }     
    }
}
