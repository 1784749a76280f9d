/*
 * Handles list field values as plain strings. The transport value is stored in StringValue
 * unchanged and written back unchanged, with no lookup against the definition's list items.
 */
namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    using ZalsaRen.InterAction.API.Common;
    using ZalsaRen.InterAction.API.Common.Extension;
    using ZalsaRen.InterAction.API.DotNet.Domain.Fields;
    using ZalsaRen.InterAction.API.DotNet.Exceptions;
    using ZalsaRen.InterAction.API.Transport.Objects;

    internal class ListFieldValueBuilder : FieldValueBuilder
    {
        public override Domain.Fields.FieldValue BuildDomainObject(FieldValueData fieldValueData, IFieldDefinition definition)
        {
            Domain.Fields.FieldValue value = base.BuildDomainObject(fieldValueData, definition);

            value.StringValue = fieldValueData.Value;
            value.MarkLoaded();

            return value;
        }

        public override FieldValueData BuildTransportObject(Domain.Fields.FieldValue fieldValue)
        {
            FieldValueData data = base.BuildTransportObject(fieldValue);

            // Throws for any value whose implementation is not a list implementation, after the
            // base fields have been copied.
            if (!(fieldValue.FieldValueImplementation is ListFieldValueImplementation))
            {
                throw new DotNetAPIException(ErrorCode.DotNetInvalidFieldValue, ErrorCode.GetMeaning(ErrorCode.DotNetInvalidFieldValue));
            }

            // A null StringValue is sent as null.
            data.Value = fieldValue.StringValue;

            return data;
        }
    }
}
