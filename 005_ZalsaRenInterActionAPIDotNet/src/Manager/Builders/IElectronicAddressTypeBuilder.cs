/*
 * Ties ElectronicAddressTypeData to ElectronicAddressType through IBuilder and declares no members
 * of its own.
 */
using ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal interface IElectronicAddressTypeBuilder : IBuilder<ElectronicAddressTypeData, ElectronicAddressType>
    {
    }
}
