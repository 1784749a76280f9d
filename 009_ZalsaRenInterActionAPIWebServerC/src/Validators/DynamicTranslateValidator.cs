/*
 * Walks the properties of a transport object and checks each one against the attribute it carries.
 * A property whose data member is marked required must not be null. Enum-attributed values must
 * name a member of their declared enum type, and contact-id-attributed values must be Cnt domain
 * ids. AbstractTransportPropertyVisitor drives the walk and calls back into the nested
 * PropertyVisitor, which reports errors through the outer validator's checks using the visitor's
 * current property path.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Transport.Objects;
using System.Collections;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class DynamicTranslateValidator : BaseTranslateValidator
    {
        /// <summary>
        /// A new visitor is made on each call, so the current-property state it tracks starts fresh
        /// for every object.
        /// </summary>
        public void ValidateTransport(object o)
        {
            var visitor = new PropertyVisitor(this);
            visitor.VisitProperties(o);
        }

        private class PropertyVisitor : AbstractTransportPropertyVisitor
        {
            private DynamicTranslateValidator m_validator;

            public PropertyVisitor(DynamicTranslateValidator validator)
            {
                this.m_validator = validator;
            }

            protected override void BeginListProperty(IEnumerable list)
            {
                // A list property gets only the required-null check, and no attribute is passed
                // for it.
                this.ValidateBaseProperty(null);
            }

            public override void VisitEnumProperty(EnumPropertyAttribute attribute)
            {
                this.ValidateBaseProperty(attribute);
                // CurrentValue is cast to string, so an enum-attributed property is expected to
                // hold its value as text.
                this.m_validator.ValidateEnumeratedTypeArgument(attribute.EnumType, (string)this.CurrentValue, this.CurrentPropertyPath);
            }

            public override void VisitContactIdProperty(ContactIdPropertyAttribute attribute)
            {
                this.ValidateBaseProperty(attribute);
                this.ValidateDomainId(Interface.Foundation.Common.DomainId.IdType.Cnt);
            }

            public override void VisitBasicProperty(TransportPropertyAttribute attribute)
            {
                this.ValidateBaseProperty(attribute);
            }

            /// <summary>
            /// Supplies the visitor for a nested property, bound to the same outer validator so
            /// that the same checks apply there.
            /// </summary>
            protected override AbstractTransportPropertyVisitor NewVisitorForCurrentProperty()
            {
                return new PropertyVisitor(this.m_validator);
            }

            private void ValidateDomainId(Interface.Foundation.Common.DomainId.IdType expectedIdType)
            {
                // The id is passed as Optional because a null value on a required property is
                // already caught by ValidateBaseProperty, which runs first.
                this.m_validator.ValidateDomainIdArgument((string)this.CurrentValue, this.CurrentPropertyPath, expectedIdType, RequiredIndicator.Optional);
            }

            private void ValidateBaseProperty(TransportPropertyAttribute attribute)
            {
                if (this.CurrentDataMemberAttribute.IsRequired && this.CurrentValue == null)
                {
                    MissingArgumentException.Throw(this.CurrentPropertyPath);
                }
            }
        }
    }
}
