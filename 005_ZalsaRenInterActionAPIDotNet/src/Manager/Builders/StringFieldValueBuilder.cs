/*
 * Copies string field values between transport and domain without conversion. The base
 * FieldValueBuilder supplies the shared fields, and this class adds only the text.
 */
namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    using ZalsaRen.InterAction.API.Common;
    using ZalsaRen.InterAction.API.DotNet.Domain.Fields;
    using ZalsaRen.InterAction.API.DotNet.Exceptions;
    using ZalsaRen.InterAction.API.Transport.Objects;

    internal class StringFieldValueBuilder : FieldValueBuilder
    {
        public override Domain.Fields.FieldValue BuildDomainObject(FieldValueData fieldValueData, IFieldDefinition definition)
        {
            Domain.Fields.FieldValue value = base.BuildDomainObject(fieldValueData, definition);

            // FieldBuilder skips null or empty transport values, so on that path only non-empty
            // text is stored here.
            value.StringValue = fieldValueData.Value;
            value.MarkLoaded();

            return value;
        }

        public override FieldValueData BuildTransportObject(Domain.Fields.FieldValue fieldValue)
        {
            FieldValueData data = base.BuildTransportObject(fieldValue);

            // Throws for a value whose implementation is not a string implementation.
            if (!(fieldValue.FieldValueImplementation is StringFieldValueImplementation))
            {
                throw new DotNetAPIException(ErrorCode.DotNetInvalidFieldValue, ErrorCode.GetMeaning(ErrorCode.DotNetInvalidFieldValue));
            }

            // Null or empty text is passed through unchanged; the base class notes that empty
            // strings reach this method.
            data.Value = fieldValue.StringValue;

            return data;
        }
    }
}
