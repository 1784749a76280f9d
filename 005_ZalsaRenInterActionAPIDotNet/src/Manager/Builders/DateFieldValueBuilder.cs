namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    using System;
    using Interface.Foundation.Common;
    using ZalsaRen.InterAction.API.Common;
    using ZalsaRen.InterAction.API.DotNet.Domain.Fields;
    using ZalsaRen.InterAction.API.DotNet.Exceptions;
    using ZalsaRen.InterAction.API.Transport.Objects;

    internal class DateFieldValueBuilder : FieldValueBuilder
    {
        public override Domain.Fields.FieldValue BuildDomainObject(FieldValueData fieldValueData, IFieldDefinition definition)
        {
            Domain.Fields.FieldValue value = base.BuildDomainObject(fieldValueData, definition);
            // Parsed with the current culture; outbound uses GlobalDate.FormatString, so the two
            // must agree for a round trip.
            value.DateValue = DateTime.Parse(fieldValueData.Value);
            value.MarkLoaded();
            return value;
        }

        public override FieldValueData BuildTransportObject(Domain.Fields.FieldValue fieldValue)
        {
            // The date is read before the type check; a null DateValue is sent
            // as an empty value.
            DateTime? date = fieldValue.DateValue;

            FieldValueData data = base.BuildTransportObject(fieldValue);

            if (!(fieldValue.FieldValueImplementation is DateFieldValueImplementation))
            {
                throw new DotNetAPIException(ErrorCode.DotNetInvalidFieldValue, ErrorCode.GetMeaning(ErrorCode.DotNetInvalidFieldValue));
            }

            // When we receive the XML message back from the server, we 
            // need to set the date back to the correct value.  In order 
            // to do this, the date needs to be stored in a predeterminate
            // style. ToShortDateString() doesn't offer this, but the
            // ToString() method provides specific values.
            data.Value = date.HasValue ? date.Value.ToString(GlobalDate.FormatString) : string.Empty;

            return data;
        }
    }
}
