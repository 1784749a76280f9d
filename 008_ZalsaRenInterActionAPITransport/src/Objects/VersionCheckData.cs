/*
 * Describes version rules for one service method: a numeric id, the minimum client version, and
 * deprecated and obsolete flags that each have a Version beside them. The flags are plain bools
 * while the Version members are nullable references, so a flag can be true with its version left
 * null.
 */
using System;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Name = "VersionCheckData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class VersionCheckData : TransportDataObject
    {
        [DataMember(IsRequired = false, Order = 1)]
        public int Id { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ServiceName { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string MethodName { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public Version MinimumRequiredClientVersion { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool Deprecated { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public Version DeprecatedVersion { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool Obsolete { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public Version ObsoleteVersion { get; set; }
    }
}
