/*
 * Marks a transported property that holds a contact id, with limits on the scope and entity type
 * it allows, and sends visitors to VisitContactIdProperty.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;

namespace ZalsaRen.InterAction.API.Common
{
    public class ContactIdPropertyAttribute : TransportPropertyAttribute
    {
        public ContactIdPropertyAttribute()
        {
            // AllowedEntityType starts as Unknown, while AllowedScope keeps its zero value, Firm.
            AllowedEntityType = ContactEntityTypeIndicator.Unknown;
        }

        public UserFirmScopeIndicator AllowedScope { get; set; }

        public ContactEntityTypeIndicator AllowedEntityType { get; set; }

        public override void VisitProperty(ITransportPropertyVisitor visitor)
        {
            visitor.VisitContactIdProperty(this);
        }
    }
}
