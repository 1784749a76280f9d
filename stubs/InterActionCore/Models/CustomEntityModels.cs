// Stands in for the core's custom entity models (ZalsaRen.InterAction.API.Core.Models): records of a custom
// entity with their field values, and the definitions of the entities and their fields.
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.Core.Models
{
    public class CustomEntityModel : ModelObject<DomainId>
    {
        public DomainId CustomEntityDefinitionId { get; set; }
        public string CustomEntityIdentifier { get; set; }
        public List<CustomEntityFieldModel> Fields { get; set; }
    }

    public class CustomEntityFieldModel
    {
        public DomainId CustomEntityFieldDefinitionId { get; set; }
        public string CustomEntityFieldIdentifier { get; set; }
        public List<object> Value { get; set; }
    }

    public class CustomEntityDefinitionModel : ModelObject<DomainId>
    {
        public string EntityIdentifier { get; set; }
        public string DisplayName { get; set; }
        public string DisplayNamePlural { get; set; }
        public string DatabaseTableName { get; set; }
        public string DatabaseIdColumnName { get; set; }
        public Dictionary<string, CustomEntityFieldDefinitionModel> FieldDefinitionsByFieldIdentifier { get; set; }
    }

    public class CustomEntityFieldDefinitionModel : ModelObject<DomainId>
    {
        public string EntityIdentifier { get; set; }
        public string FieldIdentifier { get; set; }
        public string DisplayName { get; set; }
        public string DataType { get; set; }
        public string DatabaseContainerName { get; set; }
        public string DatabaseContainerIndicator { get; set; }
        public bool IsRequired { get; set; }
        public bool IsSearchable { get; set; }
        public bool IsVisible { get; set; }
        public int DisplayOrder { get; set; }
    }

    public class CustomEntitySearchCriteriaModel
    {
        public CustomEntitySearchCriteriaModel(CustomEntitySearchCriteriaData data)
        {
            EntityIdentifier = data.EntityIdentifier;
            WhereFields = (data.WhereFields ?? new List<Transport.Objects.CustomEntityFieldData>())
                .ToDictionary(f => f.CustomEntityFieldIdentifier, f => (f.Value ?? new List<object>()).Select(v => v?.ToString()).ToList());
            SelectFields = (data.SelectFields ?? new List<Transport.Objects.CustomEntityFieldData>()).Select(f => f.CustomEntityFieldIdentifier).ToList();
        }

        public string EntityIdentifier { get; }

        /// <summary>Values wanted, by field identifier: a record matches when its field has one of them.</summary>
        public Dictionary<string, List<string>> WhereFields { get; }

        /// <summary>The fields to return; all fields when empty.</summary>
        public List<string> SelectFields { get; }
    }

    public class CustomEntityReturnOptionsModel : TransportCopyModel
    {
        public CustomEntityReturnOptionsModel(CustomEntityReturnOptionsData data) : base(data)
        {
        }

        public bool? IncludeCustomEntityDefinition { get; set; }
        public bool? IncludeCustomEntityFieldDefinition { get; set; }
        public bool? IncludeTotalCount { get; set; }
        public bool? IncludeQueryResults { get; set; }
    }
}
