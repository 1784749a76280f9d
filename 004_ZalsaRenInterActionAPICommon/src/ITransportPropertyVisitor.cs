/*
 * Has one callback for each transport attribute kind, and each attribute's VisitProperty override
 * calls the one that matches its own type.
 */
namespace ZalsaRen.InterAction.API.Common
{
    public interface ITransportPropertyVisitor
    {
        void VisitBasicProperty(TransportPropertyAttribute attribute);

        void VisitEnumProperty(EnumPropertyAttribute attribute);

        void VisitContactIdProperty(ContactIdPropertyAttribute attribute);
    }
}
