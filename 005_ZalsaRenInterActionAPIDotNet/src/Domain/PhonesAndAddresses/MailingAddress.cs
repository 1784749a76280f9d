/*
 * Links an address to a contact and a folder by id. It reports an update when its base state says
 * so or when an add or delete is pending.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses {
    public class MailingAddress : UpdateableObject {
        public DomainId AddressId {
            get; set;
        }

        public DomainId ContactId {
            get; set;
        }

        public DomainId MailingAddressFolderId {
            get; set;
        }

        public override bool IsUpdateNeeded() {
            if (base.IsUpdateNeeded()) {
                // A change reported by the base becomes Change only if no add or delete is queued,
                // so AddChange and DeleteChange survive later edits.
                if (PendingAction != UpdateActionIndicator.AddChange &&
                   PendingAction != UpdateActionIndicator.DeleteChange) {
                    PendingAction = UpdateActionIndicator.Change;
                }
            }

            if (PendingAction == UpdateActionIndicator.Change ||
                PendingAction == UpdateActionIndicator.AddChange ||
                PendingAction == UpdateActionIndicator.DeleteChange) {
                return true;
            }
            return false;
        }
    }
}
