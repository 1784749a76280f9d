using System;
using ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// A class for creating <see cref="LocationType"/> domain objects from passed in transport data.
    /// </summary>
    internal class LocationTypeBuilder : Builder, ILocationTypeBuilder
    {
        #region IBuilder<LocationTypeData,LocationType> Members

        /// <summary>
        /// Builds a <see cref="LocationType"/> from <see cref="LocationTypeData"/> passed in.
        /// </summary>
        /// <param name="source"><see cref="LocationTypeData"/> to build <see cref="LocationType"/> from.</param>
        /// <returns>Built <see cref="LocationType"/> domain object.</returns>
        public LocationType BuildDomainObject(LocationTypeData source)
        {
            // A null IsActive or WeightedOrder becomes false or 0. PersonCompanyAllowed is parsed
            // case-sensitively, so a null or unknown name throws.
            return new LocationType
            {
                IsActive = source.IsActive.GetValueOrDefault(),
                DisplayOrder = source.WeightedOrder.GetValueOrDefault(),
                Id = DomainId.Parse(source.Id),
                Name = source.Name,
                PersonCompanyAllowed = (PersonCompanyAllowedIndicator) Enum.Parse(typeof (PersonCompanyAllowedIndicator), source.PersonCompanyAllowed),
                IsSystem = source.IsSystem
            };
        }

        /// <summary>
        /// Builds a <see cref="LocationTypeData"/> from a <see cref="LocationType"/> passed in.
        /// </summary>
        /// <param name="source"><see cref="LocationType"/> to build <see cref="LocationTypeData"/>.</param>
        /// <returns><see cref="LocationTypeData"/> built from the passed in <see cref="LocationType"/>.</returns>
        public LocationTypeData BuildTransportObject(LocationType source)
        {
            // PersonCompanyAllowed is sent by name, so the enum member names must match what
            // BuildDomainObject parses. Unlike FolderBuilder, Undefined is sent unchanged here.
            return new LocationTypeData {
                IsActive = source.IsActive,
                WeightedOrder = source.DisplayOrder,
                Id = source.Id.ToString(),
                Name = source.Name,
                PersonCompanyAllowed = source.PersonCompanyAllowed.ToString(),
                IsSystem = source.IsSystem
            };
        }

        #endregion
    }
}
