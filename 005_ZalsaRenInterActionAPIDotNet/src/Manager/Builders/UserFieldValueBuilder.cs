using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Fields;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Handles the creation of user field values.
    /// </summary>
    internal class UserFieldValueBuilder : FieldValueBuilder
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

            // Add user fields.
            fieldValue.UserValue = BuildGhost<User>(fieldValueData.Value);

            // For some reason field values are never explicitly resolved so let them know they are Loaded in order to avoid errors.
            fieldValue.MarkLoaded();

            // The value is returned already marked loaded, so callers never see it as pending
            // resolution.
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

            // Make sure the supplied field value is an user field value.
            if (!(fieldValue.FieldValueImplementation is UserFieldValueImplementation))
            {
                // The base class has already built the transport object, but it is discarded here
                // when the implementation is not a user field.
                throw new Exceptions.DotNetAPIException(Common.ErrorCode.DotNetInvalidFieldValue, Common.ErrorCode.GetMeaning(Common.ErrorCode.DotNetInvalidFieldValue));
            }

            // Add user fields.
            if (fieldValue.UserValue != null)
            {
                // Only the user's id travels to the server; a null user leaves the value as the
                // base class set it.
                fieldValueData.Value = fieldValue.UserValue.Id.ToString();
            }

            return fieldValueData;
        }
    }
}
