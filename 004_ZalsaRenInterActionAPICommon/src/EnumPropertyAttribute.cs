using System;

namespace ZalsaRen.InterAction.API.Common
{
    /// <summary>
    /// This attribute is used for properties that use Enumeration Types and indicates the ValueRange of the Enumeration.
    /// This should only be used to identify the range of values this Enumeration property can use, it does not transport
    /// any information between a client package and the ZalsaRen InterAction (R) host package.
    /// </summary>
    public class EnumPropertyAttribute : TransportPropertyAttribute
    {
        /// <summary>
        /// Pass the enum type the property uses. It is stored as given and cannot be changed
        /// afterwards, since the setter is private.
        /// </summary>
        public EnumPropertyAttribute(Type enumType)
        {
            EnumType = enumType;
        }

        public Type EnumType { get; private set; }

        public override void VisitProperty(ITransportPropertyVisitor visitor)
        {
            // Routes visitors to their enum handling.
            visitor.VisitEnumProperty(this);
        }
    }
}
