/*
 * Identifies a phone kind by its DomainId. The public constructor wraps any id, and the static
 * Phone, Fax, Pager, Mobile and Assistant instances take their ids from InterActionConstants.
 */
using ZalsaRen.InterAction.API.Common;

namespace ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses {
    public class PhoneType : PhoneAndAddressType {
        public PhoneType(Interface.Foundation.Common.DomainId phoneTypeId) {
            Id = phoneTypeId;
        }

        internal PhoneType() {
        }

        public static readonly PhoneType Phone = new PhoneType { Id = InterActionConstants.PhoneTypeId.Phone };
        public static readonly PhoneType Fax = new PhoneType { Id = InterActionConstants.PhoneTypeId.Fax };
        public static readonly PhoneType Pager = new PhoneType { Id = InterActionConstants.PhoneTypeId.Pager };
        public static readonly PhoneType Mobile = new PhoneType { Id = InterActionConstants.PhoneTypeId.Mobile };
        public static readonly PhoneType Assistant = new PhoneType { Id = InterActionConstants.PhoneTypeId.Assistant };
    }
}
