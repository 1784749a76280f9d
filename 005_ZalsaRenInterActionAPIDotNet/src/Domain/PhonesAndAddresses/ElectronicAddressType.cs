/*
 * Identifies an electronic address kind by its DomainId. The public constructor wraps a given id,
 * and the static Email, WebSite and Ftp instances take their ids from InterActionConstants through
 * the internal constructor.
 */
using ZalsaRen.InterAction.API.Common;

namespace ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses {
    public class ElectronicAddressType : PhoneAndAddressType {
        public ElectronicAddressType(Interface.Foundation.Common.DomainId electronicAddressTypeId) {
            Id = electronicAddressTypeId;
        }

        internal ElectronicAddressType() {
        }

        public static readonly ElectronicAddressType Email = new ElectronicAddressType { Id = InterActionConstants.ElectronicAddressTypeId.Email };
        public static readonly ElectronicAddressType WebSite = new ElectronicAddressType { Id = InterActionConstants.ElectronicAddressTypeId.WebSite };
        public static readonly ElectronicAddressType Ftp = new ElectronicAddressType { Id = InterActionConstants.ElectronicAddressTypeId.Ftp };
    }
}
