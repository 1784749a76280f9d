using ZalsaRen.InterAction.API.DotNet.Domain.AdditionalFields;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Fields
{
    /// <summary>
    /// Definition for date additional fields
    /// </summary>
    public class DateConstraint
        : FieldConstraint
    {
        private DefaultDateProperties m_defaultDateProperties;

        /// <summary>
        /// Gets/Sets the default date properties
        /// </summary>
        public DefaultDateProperties DefaultDateProperties
        {
            get
            {
                return this.m_defaultDateProperties;
            }
            set
            {
                // Routed through the base SetValue with the property name so the change is
                // recorded like the other constraint properties.
                SetValue("DefaultDateProperties", ref m_defaultDateProperties, value);
            }
        }
    }
}
