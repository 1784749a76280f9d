/*
 * Options for adding a contact, holding a single optional string member under its own contract
 * namespace, which sets its XML qualified name.
 */
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    [DataContract(
        Name = "ContactAddOptionsData",
        Namespace = "http://www.interaction.example/v1.2/API/Transport")]
    public class ContactAddOptionsData : TransportDataObject
    {
        [DataMember(IsRequired = false, Order = 1)]
        public string HookUp { get; set; }
    }
}
