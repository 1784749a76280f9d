using System;

using ZalsaRen.InterAction.API.DotNet.Domain.AdditionalFields;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Fields
{
    /// <summary>
    /// Constraints for fields that hold decimal values.
    /// </summary>
    public class DecimalConstraint
        : FieldConstraint
    {
        private Nullable<Double> m_minimumValue;
        private Nullable<Double> m_maximumValue;
        private Int32 m_precision;
        private Nullable<double> m_defaultValue;
        private string m_displayMask;

        /// <summary>
        /// Gets/Sets the minimum value allowed for additional fields referencing this additional field definition.
        /// </summary>
        public Nullable<Double> MinimumValue
        {
            get
            {
                return this.m_minimumValue;
            }
            set
            {
                // Null means no lower bound; the value is stored as given and not checked against
                // MaximumValue here.
                SetValue("MinimumValue", ref m_minimumValue, value);
            }
        }

        /// <summary>
        /// Gets/Sets the maximum value allowed for additional fields referencing this additional field definition.
        /// </summary>
        public Nullable<Double> MaximumValue
        {
            get
            {
                return this.m_maximumValue;
            }
            set
            {
                // Null means no upper bound; nothing here stops it from being set below
                // MinimumValue.
                SetValue("MaximumValue", ref m_maximumValue, value);
            }
        }

        /// <summary>
        /// Gets/Sets the precision allowed for additional fields references this additional field definition
        /// </summary>
        public Int32 Precision
        {
            get
            {
                return this.m_precision;
            }
            set
            {
                // Not nullable, so an unset precision reads as zero rather than as no limit.
                SetValue("Precision", ref m_precision, value);
            }
        }

        /// <summary>
        /// Gets/Sets the default value for additional fields referencing this additional field definition.
        /// </summary>
        public Nullable<Double> DefaultValue
        {
            get
            {
                return this.m_defaultValue;
            }
            set
            {
                // Stored as given; nothing here clamps it into the MinimumValue to MaximumValue
                // range.
                SetValue("DefaultValue", ref m_defaultValue, value);
            }
        }

        /// <summary>
        /// Gets/Sets the display mask
        /// </summary>
        public string DisplayMask
        {
            get
            {
                return this.m_displayMask;
            }
            set
            {
                // Like the other setters, the name string must match the property for the base
                // class to track the change.
                SetValue("DisplayMask", ref this.m_displayMask, value);
            }
        }
    }
}
