using ZalsaRen.InterAction.API.DotNet.Domain.Fields;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Handles the creation of integer field values.
    /// </summary>
    internal class IntegerFieldValueBuilder : FieldValueBuilder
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

            // Add integer fields.
            fieldValue.IntegerValue = int.Parse(fieldValueData.Value);

            // For some reason field values are never explicitly resolved so let them know they are Loaded in order to avoid errors.
            fieldValue.MarkLoaded();

            // A null or non-numeric transport value makes int.Parse throw before this point, so an
            // empty integer field cannot be built here.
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

            // Make sure the supplied field value is an integer field value.
            if (!(fieldValue.FieldValueImplementation is IntegerFieldValueImplementation))
            {
                // Rejects values whose implementation belongs to another data type, so a list or
                // text value is never serialised as an integer.
                throw new Exceptions.DotNetAPIException(Common.ErrorCode.DotNetInvalidFieldValue, Common.ErrorCode.GetMeaning(Common.ErrorCode.DotNetInvalidFieldValue));
            }

            // Add integer fields.
            fieldValueData.Value = fieldValue.IntegerValue.ToString();

            // The integer is written with the current culture's ToString, unlike the unit of
            // measure builder, which fixes the invariant culture.
            return fieldValueData;
        }
    }
}
