/*
 * Defines the serialized form of an activity type group: an id, a name, audit strings and an
 * update action, all optional string members in the transport namespace.
 */
#region Using Directives

using System.Runtime.Serialization;

using ZalsaRen.InterAction.API.Common;

#endregion

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Namespace = Constants.NamespaceTransport, Name = "ActivityTypeGroupData")]
    public class ActivityTypeGroupData : TransportDataObject
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string Name { get; set; }

        /// <summary>
        /// The create and last-edit date-times are strings, so their format is set by whoever fills
        /// them, not by this class.
        /// </summary>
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
