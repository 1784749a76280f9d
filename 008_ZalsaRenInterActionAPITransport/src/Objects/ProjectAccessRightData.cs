/*
 * Pairs a view permission and an edit permission as nullable bools, so a message can leave either
 * unset (null) instead of sending false.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Name = "ProjectAccessRightData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class ProjectAccessRightData : TransportDataObject
    {
        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsViewAllowed { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public bool? IsEditAllowed { get; set; }
    }
}
