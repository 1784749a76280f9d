/*
 * Specialises the additional field builder for fields attached to a contact. Domain building adds
 * the contact id and then marks the field as loaded. Transport building needs the owning contact,
 * so the one-argument override returns an empty ContactAdditionalFieldData while the two-argument
 * overload fills the data. The factory overrides give the base class contact-typed objects, which
 * the casts here rely on.
 */
namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    using ZalsaRen.InterAction.API.DotNet.Domain.AdditionalFields;
    using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
    using ZalsaRen.InterAction.API.DotNet.Domain.Fields;
    using ZalsaRen.InterAction.API.Transport.Objects;
    using Interface.Foundation.Common;

    internal class ContactAdditionalFieldBuilder : AdditionalFieldBuilder
    {
        /// <summary>
        /// The first cast needs CreateFieldObject to return a ContactAdditionalField. The incoming
        /// data must be ContactAdditionalFieldData, or the second cast throws InvalidCastException.
        /// </summary>
        public override AdditionalField BuildDomainObject(AdditionalFieldData additionalFieldData)
        {
            // Build out any common fields we need to.
            var additionalField = (ContactAdditionalField)base.BuildDomainObject(additionalFieldData);
            var contactField = (ContactAdditionalFieldData)additionalFieldData;

            additionalField.ContactId = DomainId.Parse(contactField.ContactId);
            // MarkLoaded runs only after ContactId has been parsed and assigned, as the last step.
            additionalField.MarkLoaded();
            return additionalField;
        }

        /// <summary>
        /// Returns a new, empty ContactAdditionalFieldData without reading source; the overload
        /// taking a contact does the filling.
        /// </summary>
        public override AdditionalFieldData BuildTransportObject(AdditionalField source)
        {
            return new ContactAdditionalFieldData();
        }

        /// <summary>
        /// base.BuildTransportObject calls AdditionalFieldBuilder's version directly, not the empty
        /// override above, so the common and definition fields are filled. The cast requires that
        /// result to be ContactAdditionalFieldData.
        /// </summary>
        public virtual AdditionalFieldData BuildTransportObject(AdditionalField source, Contact contact)
        {
            // Build out any common fields we need to.
            var additionalFieldData = (ContactAdditionalFieldData)base.BuildTransportObject(source);
            var additionalField = (ContactAdditionalField)source;

            // contact must not be null; its id is copied only when set.
            if (contact.Id != null)
                additionalFieldData.ContactId = contact.Id.ToString();

            // The field's Definition must be a non-null ContactAdditionalFieldDefinition. Its
            // folder id is copied only when set.
            if (((ContactAdditionalFieldDefinition)additionalField.Definition).FolderId != null)
                additionalFieldData.FolderId = ((ContactAdditionalFieldDefinition)additionalField.Definition).FolderId.ToString();

            return additionalFieldData;
        }

        /// <summary>
        /// Supplies the contact-typed objects that the casts in both build methods expect.
        /// </summary>
        protected override Field CreateFieldObject()
        {
            return new ContactAdditionalField();
        }

        protected override FieldData CreateFieldDataObject()
        {
            return new ContactAdditionalFieldData();
        }
    }
}
