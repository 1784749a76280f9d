/*
 * Specializes IBuilder for ElectronicAddressData and ElectronicAddress, adding a transport build
 * that takes the ElectronicAddress together with a Contact.
 */
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal interface IElectronicAddressBuilder : IBuilder<ElectronicAddressData, ElectronicAddress>
    {
        ElectronicAddressData BuildTransportObject(ElectronicAddress source, Contact contact);
    }
}
