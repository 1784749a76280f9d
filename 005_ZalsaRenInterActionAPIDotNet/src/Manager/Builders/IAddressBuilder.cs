/*
 * Specializes IBuilder for AddressData and Address, adding a transport build that also receives a
 * Contact.
 */
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal interface IAddressBuilder : IBuilder<AddressData, Address>
    {
        AddressData BuildTransportObject(Address source, Contact contact);
    }
}
