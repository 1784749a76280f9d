/*
 * Carries one named user default as a name and string value, keyed by user id and default id, plus
 * an update marker; every member is an optional string.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(
    Name = "UserDefaultData",
    Namespace = "http://www.interaction.example/v1.0/API/Transport")]
    public class UserDefaultData : TransportDataObject
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string UserId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string UserDefaultId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Name { get; set; }

        /// <summary>
        /// Value is untyped text, so any conversion to another type falls to the code that reads
        /// it.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string Value { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string UpdateAction { get; set; }
    }
}
