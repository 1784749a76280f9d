/*
 * Defines the data contract for a user account: identity and name fields, status flags, a firm
 * contact given both as an id and as an embedded ContactData, login and locale details, and an
 * update marker. All members are optional and share Order 1, so they are written in alphabetical
 * order.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(
        Name = "UserData",
        Namespace = "http://www.interaction.example/v1.0/API/Transport")]
    public class UserData : TransportDataObject
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string AccountName { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string FirstName { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string LastName { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsActive { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsProfessional { get; set; }

        /// <summary>
        /// FirmContactId and FirmContact are separate members; this class does not keep them in
        /// step, so either may be sent without the other.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string FirmContactId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public ContactData FirmContact { get; set; }

        /// <summary>
        /// Nullable short: null when absent, otherwise limited to the signed 16-bit range.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public short? GraceLogins { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsOwnedByActiveDirectory { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string UpdateAction { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string LastLoginDateTime { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string UserLocale { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string DisplayName { get; set; }

        /// <summary>
        /// Plain bool, unlike the other flags here, so it reads false when absent and is always
        /// emitted.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool IsProcessSpecific { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ContactCollectionId { get; set; }
    }
}
