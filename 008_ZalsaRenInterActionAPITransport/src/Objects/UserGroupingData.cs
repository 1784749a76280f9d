/*
 * Pairs a Type string with an EntityId; unlike most contracts here, it does not derive from
 * TransportDataObject.
 */
using System;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Name = "UserGroupingData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class UserGroupingData
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string Type { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string EntityId { get; set; }
    }
}
