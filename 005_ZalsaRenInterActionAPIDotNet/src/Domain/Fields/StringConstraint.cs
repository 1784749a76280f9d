namespace ZalsaRen.InterAction.API.DotNet.Domain.Fields
{
    /// <summary>
    /// Additional Field string constraint.
    /// </summary>
    public class StringConstraint
        : FieldConstraint
    {
        /// <summary>
        /// Is this text allowed to be multiple lines.
        /// </summary>
        public bool IsMultiline
        {
            get
            {

                return (m_isMultiLine);
            }
            set
            {

                // Stored as given; nothing here enforces single-line text.
                SetValue(nameof(IsMultiline), ref m_isMultiLine, value);
            }
        }


        /// <summary>
        /// Maximum length of text allowed.
        /// </summary>
        public int? MaximumLength
        {
            get
            {

                return (m_maximumLength);
            }
            set
            {

                // Null means no length limit is stated; the value is not checked against
                // DefaultValue.
                SetValue(nameof(MaximumLength), ref m_maximumLength, value);
            }
        }


        /// <summary>
        /// The default value for the additional field.  Null if no default value is to be provided.
        /// </summary>
        public string DefaultValue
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


        private bool m_isMultiLine;

        private int? m_maximumLength;

        private string m_defaultValue;
    }
}
