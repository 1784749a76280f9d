using System.Globalization;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.Fields;
using InterfaceFoundationDomain = Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Handles the creation of unit of measure field values.
    /// </summary>
    internal class UnitOfMeasureFieldValueBuilder : FieldValueBuilder
    {
        /// <summary>
        /// Creates a domain field value from the supplied transport data.
        /// </summary>
        /// <param name="fieldValueData"></param>
        /// <param name="definition"></param>
        /// <returns></returns>
        public override FieldValue BuildDomainObject(FieldValueData fieldValueData, IFieldDefinition definition)
        {
            // Start by using the parent class.
            FieldValue fieldValue = base.BuildDomainObject(fieldValueData, definition);

            // Add unit of measure fields.
            if (!string.IsNullOrEmpty(fieldValueData.Value))
            {
                fieldValue.UnitOfMeasureValue = double.Parse(fieldValueData.Value, NumberStyles.Any, CultureInfo.InvariantCulture);
            }
            // NumberStyles.Any with the invariant culture accepts forms such as "1,234.5" or
            // "$12", regardless of the machine's culture.
            if (!string.IsNullOrEmpty(fieldValueData.RelatedData))
            {
                // The unit id travels separately from the amount, in RelatedData.
                InterfaceFoundationDomain.DomainId unitOfMeasureId = InterfaceFoundationDomain.DomainId.Parse(fieldValueData.RelatedData);
                fieldValue.RelatedData.UnitOfMeasure = Connection.UnitsOfMeasure.GetUnitOfMeasure(unitOfMeasureId);
            }

            // For some reason field values are never explicitly resolved so let them know they are Loaded in order to avoid errors.
            fieldValue.MarkLoaded();

            // Without related data no unit is attached on the way in.
            return fieldValue;
        }

        /// <summary>
        /// Creates a transport object from the supplied field value.
        /// </summary>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        public override FieldValueData BuildTransportObject(FieldValue fieldValue)
        {
            // Start by using the parent class.
            FieldValueData fieldValueData = base.BuildTransportObject(fieldValue);

            // Make sure the supplied field value is a unit of measure field value.
            if (!(fieldValue.FieldValueImplementation is UomFieldValueImplementation))
            {
                // Only unit of measure implementations may be serialised as an amount and unit
                // pair.
                throw new Exceptions.DotNetAPIException(Common.ErrorCode.DotNetInvalidFieldValue, Common.ErrorCode.GetMeaning(Common.ErrorCode.DotNetInvalidFieldValue));
            }

            // Add unit of measure fields.
            if (fieldValue.UnitOfMeasureValue.HasValue)
            {
                // The "R" format keeps enough digits for the double to round-trip exactly when
                // parsed back.
                fieldValueData.Value = fieldValue.UnitOfMeasureValue.Value.ToString("R", CultureInfo.InvariantCulture);
            }

            // Add UoM related data.
            if (fieldValue.RelatedData.UnitOfMeasure != null && fieldValue.RelatedData.UnitOfMeasure.Id != null)
            {
                // An explicitly chosen unit with an id is sent as-is.
                fieldValueData.RelatedData = fieldValue.RelatedData.UnitOfMeasure.Id.ToString();
            }
            else
            {
                // With no unit set, US dollars is always sent, so a value built without related
                // data comes back carrying a unit.
                fieldValueData.RelatedData = Connection.UnitsOfMeasure.GetUnitOfMeasure(InterActionConstants.UnitOfMeasureId.UnitedStatesDollars).Id.ToString();
            }

            return fieldValueData;
        }
    }
}
