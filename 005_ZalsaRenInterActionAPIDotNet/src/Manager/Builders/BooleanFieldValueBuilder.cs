/*
 * Converts boolean field values between transport strings and domain objects, accepting two
 * spellings of true on input and writing only "1" or "0" on output. The base FieldValueBuilder
 * supplies the shared fields, and this class adds only the boolean value.
 */
namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    using ZalsaRen.InterAction.API.Common;
    using ZalsaRen.InterAction.API.DotNet.Domain.Fields;
    using ZalsaRen.InterAction.API.DotNet.Exceptions;
    using ZalsaRen.InterAction.API.Transport.Objects;

    internal class BooleanFieldValueBuilder : FieldValueBuilder
    {
        public override Domain.Fields.FieldValue BuildDomainObject(FieldValueData fieldValueData, IFieldDefinition definition)
        {
            Domain.Fields.FieldValue value = base.BuildDomainObject(fieldValueData, definition);

            // Only "True" in any letter case or exactly "1" yields true: "true" and "TRUE" give
            // true, while "yes", "0" or " 1" give false.
            value.BooleanValue = (string.Compare(fieldValueData.Value, "True", true) == 0 ||
                                  string.Compare(fieldValueData.Value, "1") == 0);

            value.MarkLoaded();
            return value;
        }

        public override FieldValueData BuildTransportObject(Domain.Fields.FieldValue fieldValue)
        {
            FieldValueData data = base.BuildTransportObject(fieldValue);

            // The base transport object has already been built when this check rejects a value
            // whose implementation is not boolean.
            if (!(fieldValue.FieldValueImplementation is BooleanFieldValueImplementation))
            {
                throw new DotNetAPIException(ErrorCode.DotNetInvalidFieldValue, ErrorCode.GetMeaning(ErrorCode.DotNetInvalidFieldValue));
            }

            // Any BooleanValue not equal to true is written as "0".
            if (fieldValue.BooleanValue == true)
            {
                data.Value = "1";
            }
            else
            {
                data.Value = "0";
            }

            return data;
        }
    }
}
