/*
 * Specialises the contact additional field builder for user contact fields. It creates
 * UserContactAdditionalField objects and sets IsUserContactField to true on outgoing data, reusing
 * the contact builder for everything else.
 */
namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    using ZalsaRen.InterAction.API.DotNet.Domain.AdditionalFields;
    using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
    using ZalsaRen.InterAction.API.DotNet.Domain.Fields;
    using ZalsaRen.InterAction.API.Transport.Objects;

    internal class UserContactAdditionalFieldBuilder : ContactAdditionalFieldBuilder
    {
        public override AdditionalField BuildDomainObject(AdditionalFieldData additionalFieldData)
        {
            // Build out any common fields we need to.
            var additionalField = (UserContactAdditionalField)base.BuildDomainObject(additionalFieldData);

            additionalField.MarkLoaded();

            return additionalField;
        }

        public override AdditionalFieldData BuildTransportObject(AdditionalField source, Contact contact)
        {
            // Build out any common fields we need to.
            var additionalFieldData = (ContactAdditionalFieldData)base.BuildTransportObject(source, contact);
            // The flag is set after the contact builder has filled the contact and folder ids.
            additionalFieldData.IsUserContactField = true;

            return additionalFieldData;
        }

        /// <summary>
        /// CreateFieldDataObject is not overridden, so outgoing data is built as
        /// ContactAdditionalFieldData, marked only by the flag set above.
        /// </summary>
        protected override Field CreateFieldObject()
        {
            return new UserContactAdditionalField();
        }
    }
}
