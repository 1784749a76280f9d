/*
 * Carries one location type record to and from the API server as a data contract whose members all
 * have Order 1 and so serialize in alphabetical order.
 */
namespace ZalsaRen.InterAction.API.Transport.Objects
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = Namespaces.API)]
    public class LocationTypeData : TransportDataObject
    {        
        [DataMember(Order = 1)]
        public string Id { get; set; }

        [DataMember(Order = 1)]
        public string Name { get; set; }        

        [DataMember(Order = 1)]
        public bool? IsActive { get; set; }

        [DataMember(Order = 1)]
        public bool? IsUnique { get; set; }

        [DataMember(Order = 1)]
        public string PersonCompanyAllowed { get; set; }

        /// <summary>
        /// Nullable, so a payload without it leaves null rather than 0, and a reader can tell unset
        /// from a real weight of zero.
        /// </summary>
        [DataMember(Order = 1)]
        public int? WeightedOrder { get; set; }

        [DataMember(Order = 1)]
        public string UpdateAction { get; set; }

        [DataMember(Order = 1)]
        public bool IsSystem { get; set; } 
    }
}
