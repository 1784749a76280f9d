/*
 * Names a return options contract for electronic addresses that adds nothing to the inherited
 * ReturnOptionsData members.
 */
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Transport.Requests
{
    [DataContract(Name = TransportConstants.ElectronicAddressReturnOptionsDataName, Namespace = TransportConstants.TransportNamespace)]
    public class ElectronicAddressReturnOptionsData : ReturnOptionsData
    {
    }
}
