// Stand-in for the foundation library's typed value holders (Interface.Foundation.Common.Attributes),
// used by custom entity fields: each converts a raw value to its type when populated.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Interface.Foundation.Common.Attributes
{
    public interface IAttribute
    {
        object Value { get; }

        void Populate(object value);
    }

    public abstract class TypedAttribute : IAttribute
    {
        public object Value { get; protected set; }

        public void Populate(object value)
        {
            Value = value == null || value is string && ((string)value).Length == 0 && !(this is StringAttribute) ? null : Convert(value);
        }

        protected abstract object Convert(object value);
    }

    public class StringAttribute : TypedAttribute
    {
        protected override object Convert(object value) { return System.Convert.ToString(value, CultureInfo.InvariantCulture); }
    }

    public class IntegerAttribute : TypedAttribute
    {
        protected override object Convert(object value) { return System.Convert.ToInt32(value, CultureInfo.InvariantCulture); }
    }

    public class DecimalAttribute : TypedAttribute
    {
        protected override object Convert(object value) { return System.Convert.ToDecimal(value, CultureInfo.InvariantCulture); }
    }

    public class BooleanAttribute : TypedAttribute
    {
        protected override object Convert(object value) { return System.Convert.ToBoolean(value, CultureInfo.InvariantCulture); }
    }

    public class DateAttribute : TypedAttribute
    {
        protected override object Convert(object value)
        {
            return value is string
                ? DateTime.Parse((string)value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind)
                : System.Convert.ToDateTime(value, CultureInfo.InvariantCulture);
        }
    }

    public class BinaryAttribute : TypedAttribute
    {
        protected override object Convert(object value)
        {
            return value is string ? System.Convert.FromBase64String((string)value) : (byte[])value;
        }
    }

    /// <summary>Holds a list of attributes of the prototype's type; each Populate adds one.</summary>
    public class MultiValueAttribute : IAttribute
    {
        private readonly IAttribute m_prototype;
        private readonly List<IAttribute> m_values = new List<IAttribute>();

        public MultiValueAttribute(IAttribute prototype)
        {
            m_prototype = prototype;
        }

        public object Value
        {
            get { return m_values; }
        }

        public void Populate(object value)
        {
            IAttribute item = (IAttribute)Activator.CreateInstance(m_prototype.GetType());
            item.Populate(value);
            m_values.Add(item);
        }
    }
}
