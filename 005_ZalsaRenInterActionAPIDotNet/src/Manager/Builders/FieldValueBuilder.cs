/*
 * Copies the fields that every field value shares between transport data and domain objects.
 * Type-specific subclasses call these methods first and then fill in or write the value itself.
 * Reading builds a new FieldValue tied to the given definition; writing sends only the id,
 * secondary value and pending action.
 */
namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    using System;
    using ZalsaRen.InterAction.API.Common;
    using ZalsaRen.InterAction.API.Common.Enumeration;
    using ZalsaRen.InterAction.API.DotNet.Domain.Fields;
    using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
    using ZalsaRen.InterAction.API.DotNet.Exceptions;
    using ZalsaRen.InterAction.API.Transport.Objects;

    /// <summary>
    /// User to build FieldValue Domain Objects
    /// </summary>
    internal abstract class FieldValueBuilder : Builder, IBuilder<FieldValueData, FieldValue>
    {
        /// <summary>
        /// Passes a null definition, so no project display value is copied.
        /// </summary>
        public FieldValue BuildDomainObject(FieldValueData fieldValueData)
        {
            return this.BuildDomainObject(fieldValueData, null);
        }

        public virtual FieldValue BuildDomainObject(FieldValueData fieldValueData, IFieldDefinition definition)
        {
            FieldValue fieldValue = new FieldValue(definition);

            // An absent or empty id leaves the domain id unset.
            if (!string.IsNullOrEmpty(fieldValueData.Id))
            {
                fieldValue.Id = Interface.Foundation.Common.DomainId.Parse(fieldValueData.Id);
            }

            fieldValue.SecondaryValue = fieldValueData.SecondaryValue;

            fieldValue.IsEditable = fieldValueData.IsEditable;

            // Creation and last-edit information are built only when their time stamp is present;
            // a user id on its own is not enough.
            if (fieldValueData.CreateDateTime != null)
            {
                fieldValue.Created = this.BuildModificationInfo(fieldValueData.CreateId, fieldValueData.CreateDateTime);
            }

            if (fieldValueData.LastEditDateTime != null)
            {
                fieldValue.LastModified = this.BuildModificationInfo(fieldValueData.LastEditId, fieldValueData.LastEditDateTime);
            }

            // The display value is kept only for project field definitions, and only when it is
            // non-empty.
            if (definition is ProjectFieldDefinition &&
                !string.IsNullOrEmpty(fieldValueData.DisplayValue))
            {
                fieldValue.DisplayValue = fieldValueData.DisplayValue;
            }

            fieldValue.IsExternalSystemManaged = fieldValueData.IsExternalSystemManaged;

            // External system ids arrive as text and are parsed as 32-bit integers: "42" becomes
            // 42, while non-numeric text or a value outside the Int32 range throws.
            if (!string.IsNullOrEmpty(fieldValueData.ExternalSystemId))
            {
                fieldValue.ExternalSystemId = Int32.Parse(fieldValueData.ExternalSystemId);
            }

            if (!string.IsNullOrEmpty(fieldValueData.ExternalSystemSourceId))
            {
                fieldValue.ExternalSystemSourceId = Int32.Parse(fieldValueData.ExternalSystemSourceId);
            }

            if (!string.IsNullOrEmpty(fieldValueData.ExternalMultiValueSystemId))
            {
                fieldValue.ExternalMultiValueSystemId = Int32.Parse(fieldValueData.ExternalMultiValueSystemId);
            }

            return fieldValue;
        }

        public virtual FieldValueData BuildTransportObject(FieldValue fieldValue)
        {
            // null field values are excluded from the calling method.  But when an empty string is used,
            // we get here.  So far, no known issues with allowing empty strings.
            FieldValueData fieldValueData = new FieldValueData();
            if (fieldValue.Id != null)
            {
                fieldValueData.Id = fieldValue.Id.ToString();
            }

            fieldValueData.SecondaryValue = fieldValue.SecondaryValue;

            // The pending action is sent as its enum name.
            fieldValueData.UpdateAction = fieldValue.PendingAction.ToString();

            return fieldValueData;
        }
    }
}
