using ZalsaRen.InterAction.API.DotNet.Domain.UnitsOfMeasure;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Fields
{
    /// <summary>
    /// Externally visible related field value attributes.
    /// This is subject to change as necessary to reflect its function.
    /// </summary>
    public class RelatedFieldValueInformation
        : UpdateableObject
    {

        /// <summary>
        /// Unit of measure to be used for uom related values.
        /// Will be null for all non unit of measure related fields.
        /// </summary>
        public UnitOfMeasure UnitOfMeasure
        {
            get
            {

                return (m_unitOfMeasure);
            }
            set
            {

                // Stays null for fields that are not units of measure.
                SetValue(nameof(UnitOfMeasure), ref m_unitOfMeasure, value);
            }
        }


        private UnitOfMeasure m_unitOfMeasure;
    }
}
