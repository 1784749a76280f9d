/*
 * Converts decimal field values between transport text and a double on the domain object. It uses
 * the invariant culture in both directions, so the text does not depend on the machine's locale.
 */
namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    using System.Globalization;
    using ZalsaRen.InterAction.API.Common;
    using ZalsaRen.InterAction.API.DotNet.Domain.Fields;
    using ZalsaRen.InterAction.API.DotNet.Exceptions;
    using ZalsaRen.InterAction.API.Transport.Objects;

    internal class DecimalFieldValueBuilder : FieldValueBuilder
    {
        public override Domain.Fields.FieldValue BuildDomainObject(FieldValueData fieldValueData, IFieldDefinition definition)
        {
            Domain.Fields.FieldValue value = base.BuildDomainObject(fieldValueData, definition);
            // NumberStyles.Any accepts thousands separators, signs, exponents and parentheses, so
            // "1,234.50" parses to 1234.5 and "(5)" to -5; text that is not a number throws
            // FormatException.
            value.DecimalValue = double.Parse(fieldValueData.Value, NumberStyles.Any, CultureInfo.InvariantCulture);
            value.MarkLoaded();
            return value;
        }

        public override FieldValueData BuildTransportObject(Domain.Fields.FieldValue fieldValue)
        {
            FieldValueData data = base.BuildTransportObject(fieldValue);

            // This check rejects a value whose implementation is not decimal, after the base
            // fields have been copied.
            if (!(fieldValue.FieldValueImplementation is DecimalFieldValueImplementation))
            {
                throw new DotNetAPIException(ErrorCode.DotNetInvalidFieldValue, ErrorCode.GetMeaning(ErrorCode.DotNetInvalidFieldValue));
            }

            // An unset value is sent as an empty string; otherwise 1234.5 is written as "1234.5"
            // with a period as the decimal separator.
            if (fieldValue.DecimalValue != null)
            {
                data.Value = ((double)fieldValue.DecimalValue).ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                data.Value = string.Empty;
            }

            return data;
        }
    }
}
