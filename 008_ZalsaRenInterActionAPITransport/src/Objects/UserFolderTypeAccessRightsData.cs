/*
 * Holds a single add-folder permission; an omitted element deserializes as false.
 */
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Name = "UserFolderTypeAccessRightsData", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
    public class UserFolderTypeAccessRightsData : TransportDataObject
    {
        [DataMember(IsRequired = false, Order = 1)]
        public bool CanAddFolder { get; set; }
    }
}
