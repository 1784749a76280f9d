/*
 * Maps phone types between PhoneTypeData and PhoneType in both directions. Inbound, the nullable
 * IsActive and WeightedOrder fields fall back to false and 0 when absent, and WeightedOrder
 * becomes DisplayOrder. Outbound copies the same values back and sends the domain object's
 * PendingAction as the UpdateAction string.
 */
using System.Collections.Generic;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Configuration;
using ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.Transport.Objects;


namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal class PhoneTypeBuilder : Builder, IPhoneTypeBuilder
    {
        #region Transport to Domain

        public PhoneType BuildDomainObject(PhoneTypeData source)
        {
            return new PhoneType
            {
                Id = DomainId.Parse(source.Id),
                IsActive = source.IsActive.GetValueOrDefault(),
                DisplayOrder = source.WeightedOrder.GetValueOrDefault(),
                Name = source.Name,
                IsSystem = source.IsSystem
            };
        }

        #endregion

        #region Domain To Transport
        /// <summary>
        /// Id.ToString() is called without a check, so the source must have an Id.
        /// </summary>
        public PhoneTypeData BuildTransportObject(PhoneType source)
        {
            return new PhoneTypeData
            {
                Id = source.Id.ToString(),
                IsActive = source.IsActive,
                Name = source.Name,
                WeightedOrder = source.DisplayOrder,
                UpdateAction = source.PendingAction.ToString(),
                IsSystem = source.IsSystem
        };
        }
        #endregion
    }
}
