/*
 * Holds the parts of a user's name, namely first, middle and last name, title and suffix, plus a
 * separate display name, each an optional string.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(
        Name = "UserNameData",
        Namespace = "http://www.interaction.example/v1.0/API/Transport")]
    public class UserNameData : TransportDataObject
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string FirstName { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string MiddleName { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string LastName { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Title { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Suffix { get; set; }

        /// <summary>
        /// DisplayName is its own member; this class does not build it from the other parts, so a
        /// sender must fill it in when it is wanted.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string DisplayName { get; set; }
    }
}
