/*
 * Turns a raw value into a typed attribute according to the field definition. SetValue stores the
 * value and calls PopulateAttribute. PopulateAttribute builds the attribute on first use through
 * BuildAttribute and BuildSingleValueAttribute, which choose the attribute class from the
 * definition's data type and wrap it for multi-value fields.
 */
using System;
using System.Collections;
using Interface.Foundation.Common;
using Interface.Foundation.Common.Attributes;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;

namespace ZalsaRen.InterAction.API.DotNet.Domain.CustomEntities
{
    public class CustomEntityField
    {
        public CustomEntityField() { }

        public CustomEntityField(CustomEntityFieldDefinition fieldDefinition)
        {
            Definition = fieldDefinition;
        }

        public CustomEntityFieldDefinition Definition { get; set; }

        public IAttribute Attribute { get; set; }

        public void SetValue(object value)
        {
            RawValue = value;
            PopulateAttribute();
        }

        public void PopulateAttribute()
        {
            // With an Unspecified data type this does nothing, so no attribute is built and
            // BuildSingleValueAttribute's exception is not reached from here.
            if (Definition.DataType.Equals(CustomEntityFieldDataType.Unspecified))
                return;

            // The attribute is built once and then reused, so later SetValue calls populate the
            // same Attribute instance.
            if (Attribute == null)
                Attribute = BuildAttribute();

            // A list is populated one element at a time; a string is not an IList and goes in as a
            // single value.
            if (RawValue is IList)
                foreach (object value in (IList)RawValue)
                    Attribute.Populate(value);
            else
                Attribute.Populate(RawValue);
        }

        public IAttribute BuildAttribute()
        {
            // A multi-value field wraps a single-value attribute of the same data type in
            // MultiValueAttribute.
            if (Definition.IsMultiValue)
                return new MultiValueAttribute(BuildSingleValueAttribute());
            else
                return BuildSingleValueAttribute();
        }

        public IAttribute BuildSingleValueAttribute()
        {
            // Float, Decimal and Currency map to DecimalAttribute, and Integer, ExternalAddress,
            // Contact, Address and Email map to IntegerAttribute; for example, an Email field
            // yields an IntegerAttribute.
            if (Definition.DataType.Equals(CustomEntityFieldDataType.Unspecified))
                throw new InvalidOperationException();
            else if (Definition.DataType.Equals(CustomEntityFieldDataType.Float))
                return new DecimalAttribute();
            else if (Definition.DataType.Equals(CustomEntityFieldDataType.Integer))
                return new IntegerAttribute();
            else if (Definition.DataType.Equals(CustomEntityFieldDataType.DateTime))
                return new DateAttribute();
            else if (Definition.DataType.Equals(CustomEntityFieldDataType.Boolean))
                return new BooleanAttribute();
            else if (Definition.DataType.Equals(CustomEntityFieldDataType.Decimal))
                return new DecimalAttribute();
            else if (Definition.DataType.Equals(CustomEntityFieldDataType.Currency))
                return new DecimalAttribute();
            else if (Definition.DataType.Equals(CustomEntityFieldDataType.ExternalAddress))
                return new IntegerAttribute();
            else if (Definition.DataType.Equals(CustomEntityFieldDataType.Contact))
                return new IntegerAttribute();
            else if (Definition.DataType.Equals(CustomEntityFieldDataType.Address))
                return new IntegerAttribute();
            else if (Definition.DataType.Equals(CustomEntityFieldDataType.ShortString) || Definition.DataType.Equals(CustomEntityFieldDataType.String))
                return new StringAttribute();
            else if (Definition.DataType.Equals(CustomEntityFieldDataType.Email))
                return new IntegerAttribute();
            else if (Definition.DataType.Equals(CustomEntityFieldDataType.File))
                return new BinaryAttribute();

            // Any data type not matched above throws NotSupportedException.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Holds the last value passed to SetValue; it is null until then, and PopulateAttribute
        /// passes it on as it is.
        /// </summary>
        private object RawValue
        {
            get;
            set;
        }
    }
}
