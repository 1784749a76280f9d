using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.Fields;
using InterfaceFoundationDomain = Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Handles the creation of generic field values.
    /// </summary>
    internal class GenericFieldValueBuilder : FieldValueBuilder
    {
        /// <summary>
        /// Creates a transport object from the supplied field value.
        /// </summary>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        public override FieldValueData BuildTransportObject(FieldValue fieldValue)
        {
            // Start by using the parent class.
            FieldValueData fieldValueData = base.BuildTransportObject(fieldValue);

            // Make sure the supplied field value is a generic field value.
            if (!(fieldValue.FieldValueImplementation is GenericFieldValueImplementation))
            {
                // Only generic implementations are accepted, so typed values cannot slip through
                // as raw strings.
                throw new Exceptions.DotNetAPIException(Common.ErrorCode.DotNetInvalidFieldValue, Common.ErrorCode.GetMeaning(Common.ErrorCode.DotNetInvalidFieldValue));
            }

            // Add generic fields.
            fieldValueData.Value = fieldValue.GenericValue;

            // The generic value is sent unchanged, including null.
            return fieldValueData;
        }
    }
}
