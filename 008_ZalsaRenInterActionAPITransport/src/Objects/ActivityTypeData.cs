/*
 * Defines the serialized form of an activity type with its defaults and flags, in the transport
 * namespace. All members are optional and share Order 1, so they are written alphabetically by
 * name.
 */
#region Using Directives

using System.Runtime.Serialization;

using ZalsaRen.InterAction.API.Common;

#endregion

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Namespace = Constants.NamespaceTransport, Name = "ActivityTypeData")]
    public class ActivityTypeData : TransportDataObject
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string GroupId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Name { get; set; }

        /// <summary>
        /// The flags are nullable, so each keeps three states on the wire: true, false, or absent
        /// and left null.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsUserCreatable { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsSearchable { get; set; }

        /// <summary>
        /// Nullable int, so zero days and an unset default stay distinct.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public int? DefaultExpirationDays { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsWatchable { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsExpirationDaysOverridable { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string DefaultMessageText { get; set; }

        /// <summary>
        /// LinkIndicator and the audit fields below are plain strings with no format checks in this
        /// class.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string LinkIndicator { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string CreateDateTime { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string CreateId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string LastEditDateTime { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string LastEditId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string UpdateAction { get; set; }
    }
}
