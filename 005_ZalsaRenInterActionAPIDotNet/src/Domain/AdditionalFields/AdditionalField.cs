/*
 * Abstract field whose definition is held as an AdditionalFieldDefinition and exposed to the base
 * Field class through InternalFieldDefinition.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.Fields;

namespace ZalsaRen.InterAction.API.DotNet.Domain.AdditionalFields
{
    public abstract class AdditionalField : Field
    {
        private AdditionalFieldDefinition m_definition;

        public AdditionalFieldDefinition Definition
        {
            get
            {
                return m_definition;
            }
            set
            {
                SetValue("Definition", ref m_definition, value);
            }
        }

        internal override IFieldDefinition InternalFieldDefinition
        {
            get
            {
                // Returns the same object as Definition, so the base class sees null until a
                // definition is assigned.
                return Definition;
            }
        }
    }
}
