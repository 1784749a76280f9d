using System;
using System.Linq;

using ZalsaRen.InterAction.API.DotNet.Domain.AdditionalFields;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Fields
{
    /// <summary>
    /// Constraints for fields of the Boolean data type
    /// </summary>
    public class BooleanConstraint
        : FieldConstraint
    {
        private string m_trueStringValue;
        private string m_falseStringValue;
        private Nullable<Boolean> m_defaultValue;

        /// <summary>
        /// Gets/Sets the string value to display when the boolean field is true
        /// </summary>
        public String TrueStringValue
        {
            get
            {
                return this.m_trueStringValue;
            }  
            set
            {
                // Routed through SetValue with the property name rather than assigned directly, so
                // the base class sees the change; keep the name string in step with the property.
                SetValue("TrueStringValue", ref m_trueStringValue, value);
            }
        }

        /// <summary>
        /// Gets/Sets the string value toi display when the boolean field is false
        /// </summary>
        public String FalseStringValue
        {
            get
            {
                return this.m_falseStringValue;
            }
            set
            {
                // Same pattern as TrueStringValue; the string passed must match the property name
                // exactly.
                SetValue("FalseStringValue", ref m_falseStringValue, value);
            }
        }

        /// <summary>
        /// Gets/Sets the default value of a boolean field created from this definition.
        /// true means equal to the value of TrueStringValue.  False means equal to the value of FalseStringValue.  Null means no default.
        /// </summary>
        public Boolean? DefaultValue
        {
            get
            {
                return this.m_defaultValue;
            }
            set
            {
                // Null is a distinct state meaning no default, so this stays nullable rather than
                // falling back to false.
                SetValue("DefaultValue", ref m_defaultValue, value);
            }
        }
    }
}
