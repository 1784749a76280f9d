/*
 * Holds the optional minimum, maximum, default and display mask for an integer field definition.
 * Each setter hands its property name and backing field by reference to the inherited SetValue
 * instead of assigning directly. All three numeric properties are nullable and start as null, and
 * nothing in this class checks that the minimum lies below the maximum or that the default falls
 * between them.
 */
namespace ZalsaRen.InterAction.API.DotNet.Domain.Fields
{
    /// <summary>
    /// Additional Field integer constraint.
    /// </summary>
    public class IntegerConstraint
        : FieldConstraint
    {
        /// <summary>
        /// Minimum value allowed.
        /// </summary>
        public int? MinimumValue
        {
            get
            {

                return (m_minimumValue);
            }
            set
            {

                // The name passed must match the property, which nameof keeps in step when the
                // property is renamed.
                SetValue(nameof(MinimumValue), ref m_minimumValue, value);
            }
        }



        /// <summary>
        /// Maximum value allowed.
        /// </summary>
        public int? MaximumValue
        {
            get
            {

                return (m_maximumValue);
            }
            set
            {

                SetValue(nameof(MaximumValue), ref m_maximumValue, value);
            }
        }


        /// <summary>
        /// Default value.
        /// </summary>
        public int? DefaultValue
        {
            get
            {

                return (m_defaultValue);
            }
            set
            {

                SetValue(nameof(DefaultValue), ref m_defaultValue, value);
            }
        }


        /// <summary>
        /// Display mask.
        /// </summary>
        public string DisplayMask
        {
            get
            {

                return (m_displayMask);
            }
            set
            {

                SetValue(nameof(DisplayMask), ref m_displayMask, value);
            }
        }


        private int? m_minimumValue;

        private int? m_maximumValue;

        private string m_displayMask;

        private int? m_defaultValue;
    }
}
