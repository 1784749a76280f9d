using System;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;

namespace ZalsaRen.InterAction.API.DotNet.Domain.AdditionalFields
{
    /// <summary>
    /// Default date settings for a date field; which members apply depends on the default type.
    /// </summary>
    public class DefaultDateProperties : UpdateableObject
    {
        //The type of value that the default date property has
        private DateDefaultType? m_defaultValueType;

        //The type of date that is set to be the default date
        private DateTime? m_defaultDate;

        //For DefaultDateValueType.Relative, the relative value, otherwise null
        private int? m_defaultRelativeDays;

        /// <summary>
        /// Contains the date as it appears in the override or Application Defaults
        /// Note that this is the date to be used by the client's logic and is neither an actual default value that can be used for a field, and
        /// it is not correct for a relative type by itself because the relativity is determined in relation to the currently selected date
        /// of the field for which the default is being prompted for.
        /// This should be used to prompt the default value.
        /// </summary>
        private DateTime? m_defaultValue;

        /// <summary>
        /// Get or set the default value type of the date override or Application Default
        /// </summary>
        public DateDefaultType? DefaultValueType
        {
            get
            {
                return m_defaultValueType;
            }
            set
            {
                SetValue("DefaultValueType", ref m_defaultValueType, value);
            }
        }

        /// <summary>
        /// Represents the date setting of a date override or Application Default. This is a value that InterAction
        /// resolves into the date that appears in the field.
        /// </summary>
        public DateTime? DefaultDate
        {
            get
            {
                return m_defaultDate;
            }
            set
            {
                SetValue("DefaultDate", ref m_defaultDate, value);
            }
        }

        /// <summary>
        /// For Relative default dates, this is the signed relative value.
        /// Otherwise it is null.
        /// </summary>
        public int? DefaultRelativeDays
        {
            get
            {
                return m_defaultRelativeDays;
            }
            set
            {
                SetValue("DefaultRelativeDays", ref m_defaultRelativeDays, value);
            }
        }

        /// <summary>
        /// Contains the date as it appears in the override or Application Defaults
        /// Note that this is the date to be used by the client's logic and is neither an actual default value that can be used for a field, and
        /// it is not correct for a relative type by itself because the relativity is determined in relation to the currently selected date
        /// of the field for which the default is being prompted for.
        /// This should be used to prompt the default value.
        /// </summary>
        public DateTime? DefaultValue
        {
            get
            {
                return m_defaultValue;
            }
            set
            {
                SetValue("DefaultValue", ref m_defaultValue, value);
            }
        }
    }
}
