using ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses;
using ZalsaRen.InterAction.API.Transport.Objects;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// A class for creating <see cref="ElectronicAddressType"/> domain objects from passed in transport data.
    /// </summary>
    internal class ElectronicAddressTypeBuilder : Builder, IElectronicAddressTypeBuilder
    {
        #region IBuilder<ElectronicAddressTypeData,ElectronicAddressType> Members

        /// <summary>
        /// Builds a <see cref="ElectronicAddressType"/> from <see cref="ElectronicAddressTypeData"/> passed in.
        /// </summary>
        /// <param name="source"><see cref="ElectronicAddressTypeData"/> to build <see cref="ElectronicAddressType"/> from.</param>
        /// <returns>Built <see cref="ElectronicAddressType"/> domain object.</returns>
        public ElectronicAddressType BuildDomainObject(ElectronicAddressTypeData source)
        {
            // A null IsActive or WeightedOrder from the record becomes false or 0 here. So an
            // unset order sorts the same as an explicit 0, and the domain object cannot tell the
            // two apart.
            return new ElectronicAddressType
            {
                IsActive = source.IsActive.GetValueOrDefault(),
                DisplayOrder = source.WeightedOrder.GetValueOrDefault(),
                Id = DomainId.Parse(source.Id),
                Name = source.Name,
                IsSystem = source.IsSystem
            };
        }

        /// <summary>
        /// Builds a <see cref="ElectronicAddressTypeData"/> from a <see cref="ElectronicAddressType"/> passed in.
        /// </summary>
        /// <param name="source"><see cref="ElectronicAddressType"/> to build <see cref="ElectronicAddressTypeData"/>.</param>
        /// <returns><see cref="ElectronicAddressTypeData"/> built from the passed in <see cref="ElectronicAddressType"/>.</returns>
        public ElectronicAddressTypeData BuildTransportObject(ElectronicAddressType source)
        {
            // Unlike the domain build, this always sends concrete values for IsActive and
            // WeightedOrder, never null. UpdateAction carries the pending action's name so the
            // service knows whether to add, change or remove the record.
            return new ElectronicAddressTypeData
            {
                Id = source.Id.ToString(),
                IsActive = source.IsActive,
                Name = source.Name,
                UpdateAction = source.PendingAction.ToString(),
                WeightedOrder = source.DisplayOrder,
                IsSystem = source.IsSystem
            };
        }

        #endregion
    }
}
