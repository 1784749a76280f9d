using ZalsaRen.InterAction.API.Common.Enumeration.Data;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Fields
{
    /// <summary>
    /// Additional Field user constraint.
    /// </summary>
    public class UserConstraint : FieldConstraint
    {
        /// <summary>
        /// Active states allowed
        /// </summary>
        public ActiveStatesAllowed ActiveStatesAllowed
        {
            get
            {

                return (m_activeStatesAllowed);
            }
            set
            {

                // Stored for the server; list field values here do not check it.
                SetValue(nameof(ActiveStatesAllowed), ref m_activeStatesAllowed, value);
            }
        }

        /// <summary>
        /// Professional types allowed
        /// </summary>
        public ProfessionalTypesAllowed ProfessionalTypesAllowed
        {
            get
            {

                return (m_professionalTypesAllowed);
            }
            set
            {

                SetValue(nameof(ProfessionalTypesAllowed), ref m_professionalTypesAllowed, value);
            }
        }

        /// <summary>
        /// The default value for the additional field.  Null if no default value is to be provided.
        /// </summary>
        public Interface.Foundation.Common.DomainId DefaultValue
        {
            get
            {

                return (m_defaultValue);
            }
            set
            {

                // Null means no default is provided.
                SetValue(nameof(DefaultValue), ref m_defaultValue, value);
            }
        }


        private ActiveStatesAllowed m_activeStatesAllowed;

        private ProfessionalTypesAllowed m_professionalTypesAllowed;

        private Interface.Foundation.Common.DomainId m_defaultValue;
    }
}
