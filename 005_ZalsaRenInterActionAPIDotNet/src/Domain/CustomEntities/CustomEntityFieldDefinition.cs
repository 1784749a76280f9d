/*
 * Describes one field of a custom entity: data type, multi-value flag, identifier, display name,
 * required, searchable and visible flags, and display order.
 */
using ZalsaRen.InterAction.API.Common.Enumeration.Data;

namespace ZalsaRen.InterAction.API.DotNet.Domain.CustomEntities
{
    public class CustomEntityFieldDefinition : DomainObject
    {
        public CustomEntityFieldDefinition()
        {
            // Starts as Unspecified, which makes CustomEntityField.PopulateAttribute do nothing
            // until a real type is set.
            DataType = CustomEntityFieldDataType.Unspecified;
        }

        public CustomEntityFieldDataType DataType { get; set; }

        public bool IsMultiValue { get; set; }

        public string FieldIdentifier { get; set; }

        public string DisplayName { get; set; }

        public bool IsRequired { get; set; }

        public bool IsSearchable { get; set; }

        public bool IsVisible { get; set; }

        public int DisplayOrder { get; set; }
    }
}
