using System.Linq;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.Fields;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using InterfaceFoundationDomain = Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Handles the creation of list field values.
    /// </summary>
    internal class ListFieldValueBuilder : FieldValueBuilder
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

            // Special case for ProjectType to avoid trouble with the NoAccess and NotAvailable project types.
            if (definition is ProjectFieldDefinition && ((definition as ProjectFieldDefinition).Id.Equals(InterActionConstants.ProjectFieldId.ProjectType)))
            {
                // Project types are not looked up in the definition's list items, so an id missing
                // from that list still yields a value here.
                ListConstraintItem listValue = new ListConstraintItem();

                // Set the name field if the display value is present.
                if (!string.IsNullOrEmpty(fieldValueData.DisplayValue))
                {
                    // Without a display value the item keeps no name, and the field value's
                    // display value is left as the base class set it.
                    listValue.Name = fieldValueData.DisplayValue;
                    fieldValue.DisplayValue = fieldValueData.DisplayValue;
                }

                // Set Id and default Name values.
                listValue.Id = InterfaceFoundationDomain.DomainId.Parse(fieldValueData.Value);
                // A null or malformed value makes DomainId.Parse throw here.
                fieldValue.ListValue = listValue;
            }

            // Find the proper list item from the definition.
            else
            {
                // If no item matches, ListValue stays unset and the value is still marked loaded.
                foreach (ListConstraintItem item in definition.ListItems.Values)
                {
                    // Look for a list item with the right id and stuff it into the domain field.
                    if (item.Id.Equals(InterfaceFoundationDomain.DomainId.Parse(fieldValueData.Value)))
                    {
                        // The definition's own item instance is shared, not copied, so every value
                        // with this id points at the same object.
                        fieldValue.ListValue = item;

                        // Ids are assumed unique, so the first match wins.
                        break;
                    }
                }
            }

            // For some reason field values are never explicitly resolved so let them know they are Loaded in order to avoid errors.
            fieldValue.MarkLoaded();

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

            // Make sure the supplied field value is a list field value.
            if (!(fieldValue.FieldValueImplementation is ListFieldValueImplementation))
            {
                // Only list implementations are accepted, so another data type cannot be sent as a
                // list id.
                throw new Exceptions.DotNetAPIException(Common.ErrorCode.DotNetInvalidFieldValue, Common.ErrorCode.GetMeaning(Common.ErrorCode.DotNetInvalidFieldValue));
            }

            // Add list fields.
            if (fieldValue.ListValue != null)
            {
                // A null list value leaves the transport value as the base class set it.
                fieldValueData.Value = fieldValue.ListValue.Id.ToString();
            }

            return fieldValueData;
        }
    }
}
