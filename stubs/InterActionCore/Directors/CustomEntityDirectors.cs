// Stands in for the core's CustomEntityDirector and CustomEntityDefinitionDirector: the definitions of custom
// entities and their fields read from the [CustomEntityDefinitions] and [CustomEntityFields] sections of
// InterActionCore.data, each field in a column of its own; records of those entities added, updated, found and
// deleted in memory. A field of data type Contact or ProjectIdentifier holds ids of contacts or projects, which a
// search returns with the records.
using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Data;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class CoreDirectors
    {
        public CustomEntityDirector CustomEntityDirector => new CustomEntityDirector(m_Request);

        public CustomEntityDefinitionDirector CustomEntityDefinitionDirector => new CustomEntityDefinitionDirector();
    }

    public class CustomEntityDefinitionDirector
    {
        private static List<CustomEntityDefinitionModel> s_Definitions;

        /// <summary>The definitions as last loaded.</summary>
        public static List<CustomEntityDefinitionModel> CustomEntityDefinitions => s_Definitions ?? (s_Definitions = Read());

        /// <summary>Null when no entity has the identifier.</summary>
        public static CustomEntityDefinitionModel GetDefinitionForEntityIdentifier(string entityIdentifier)
        {
            return CustomEntityDefinitions.FirstOrDefault(d => string.Equals(d.EntityIdentifier, entityIdentifier, StringComparison.OrdinalIgnoreCase));
        }

        public void LoadCustomEntityDefinitions()
        {
            s_Definitions = Read();
        }

        /// <summary>
        /// Rows "id = entity identifier, display name, plural display name, table, id column" and fields "id = entity
        /// identifier, field identifier, display name, data type, required, searchable, visible, display order".
        /// </summary>
        private static List<CustomEntityDefinitionModel> Read()
        {
            Func<string, string[]> values = row => row.Split(',').Select(v => v.Trim()).ToArray();
            var fields = CoreDataStore.GetSection("CustomEntityFields").Select(pair => new { Id = pair.Key, V = values(pair.Value) }).Select(f => new CustomEntityFieldDefinitionModel
            {
                Id = DomainId.Parse(f.Id),
                EntityIdentifier = f.V[0],
                FieldIdentifier = f.V[1],
                DisplayName = f.V[2],
                DataType = f.V[3],
                IsRequired = bool.Parse(f.V[4]),
                IsSearchable = bool.Parse(f.V[5]),
                IsVisible = bool.Parse(f.V[6]),
                DisplayOrder = int.Parse(f.V[7]),
                DatabaseContainerName = f.V[1],
                DatabaseContainerIndicator = "Column"
            }).ToList();
            return CoreDataStore.GetSection("CustomEntityDefinitions").Select(pair => new { Id = pair.Key, V = values(pair.Value) }).Select(d => new CustomEntityDefinitionModel
            {
                Id = DomainId.Parse(d.Id),
                EntityIdentifier = d.V[0],
                DisplayName = d.V[1],
                DisplayNamePlural = d.V[2],
                DatabaseTableName = d.V[3],
                DatabaseIdColumnName = d.V[4],
                FieldDefinitionsByFieldIdentifier = fields.Where(f => f.EntityIdentifier == d.V[0]).OrderBy(f => f.DisplayOrder)
                    .ToDictionary(f => f.FieldIdentifier, StringComparer.OrdinalIgnoreCase)
            }).ToList();
        }
    }

    public class CustomEntityDirector
    {
        internal static readonly ModelStore<CustomEntityModel> Records = new ModelStore<CustomEntityModel>(0);

        private readonly CoreRequest m_Request;

        public CustomEntityDirector(CoreRequest request)
        {
            m_Request = request;
        }

        public class FindCustomEntitiesResult
        {
            public List<CustomEntityModel> CustomEntities { get; set; }
            public List<CustomEntityDefinitionModel> CustomEntityDefinitions { get; set; }
            public List<CustomEntityFieldDefinitionModel> CustomEntityFieldDefinitions { get; set; }
            public List<ContactModel> Contacts { get; set; }
            public List<ProjectModel> Projects { get; set; }
            public int? TotalCount { get; set; }
            public bool HasNextPage { get; set; }
        }

        /// <summary>Adds the record and sets its new id on the model; every required field needs a value.</summary>
        public void AddCustomEntity(CustomEntityModel customEntity)
        {
            CustomEntityDefinitionModel definition = CheckFields(customEntity);
            foreach (var required in definition.FieldDefinitionsByFieldIdentifier.Values.Where(f => f.IsRequired))
            {
                if (!customEntity.Fields.Any(f => string.Equals(f.CustomEntityFieldIdentifier, required.FieldIdentifier, StringComparison.OrdinalIgnoreCase) && f.Value != null && f.Value.Count > 0))
                {
                    MissingArgumentException.Throw("Fields." + required.FieldIdentifier);
                }
            }
            customEntity.Id = Records.Add(customEntity);
        }

        /// <summary>The fields given replace the stored values of those fields; the others stay.</summary>
        public void UpdateCustomEntity(CustomEntityModel customEntity)
        {
            CheckFields(customEntity);
            CustomEntityModel stored = Stored(customEntity.Id, customEntity.CustomEntityIdentifier);
            foreach (CustomEntityFieldModel field in customEntity.Fields)
            {
                stored.Fields.RemoveAll(f => string.Equals(f.CustomEntityFieldIdentifier, field.CustomEntityFieldIdentifier, StringComparison.OrdinalIgnoreCase));
                stored.Fields.Add(field);
            }
        }

        public void DeleteCustomEntity(DomainId id, string entityIdentifier)
        {
            Records.Remove(Stored(id, entityIdentifier).Id);
        }

        /// <summary>Records of the entity whose fields hold one of the values wanted, by id; with only the fields selected.</summary>
        public FindCustomEntitiesResult FindCustomEntities(CustomEntitySearchCriteriaModel criteria, CustomEntityReturnOptionsModel returnOptions, PagingOptionsModel pagingOptions)
        {
            CustomEntityDefinitionModel definition = Definition(criteria.EntityIdentifier);
            foreach (string field in criteria.WhereFields.Keys.Concat(criteria.SelectFields).Where(f => !definition.FieldDefinitionsByFieldIdentifier.ContainsKey(f ?? string.Empty)))
            {
                InvalidArgumentException.Throw("CustomEntityFieldIdentifier " + field);
            }
            Func<CustomEntityModel, string, IEnumerable<string>> values = (record, field) => record.Fields
                .Where(f => string.Equals(f.CustomEntityFieldIdentifier, field, StringComparison.OrdinalIgnoreCase)).SelectMany(f => f.Value ?? new List<object>()).Select(v => v?.ToString());
            List<CustomEntityModel> found = Records.All()
                .Where(r => string.Equals(r.CustomEntityIdentifier, definition.EntityIdentifier, StringComparison.OrdinalIgnoreCase)
                    && criteria.WhereFields.All(w => values(r, w.Key).Any(v => w.Value.Contains(v, StringComparer.OrdinalIgnoreCase))))
                .OrderBy(r => r.Id.SingleId).ToList();
            bool hasNextPage = false;
            if (pagingOptions != null)
            {
                pagingOptions.FillInDefaultValues(m_Request);
            }
            List<CustomEntityModel> page = (pagingOptions != null ? pagingOptions.PageItems(found, out hasNextPage) : found).Select(r => new CustomEntityModel
            {
                Id = r.Id,
                CustomEntityDefinitionId = r.CustomEntityDefinitionId,
                CustomEntityIdentifier = r.CustomEntityIdentifier,
                Fields = r.Fields.Where(f => criteria.SelectFields.Count == 0 || criteria.SelectFields.Contains(f.CustomEntityFieldIdentifier, StringComparer.OrdinalIgnoreCase)).ToList()
            }).ToList();
            Func<string, IEnumerable<DomainId>> ids = dataType => page.SelectMany(r => r.Fields)
                .Where(f => definition.FieldDefinitionsByFieldIdentifier[f.CustomEntityFieldIdentifier].DataType == dataType)
                .SelectMany(f => f.Value ?? new List<object>()).Select(v => DomainId.Parse(v.ToString())).Distinct();
            return new FindCustomEntitiesResult
            {
                CustomEntities = returnOptions?.IncludeQueryResults == false ? new List<CustomEntityModel>() : page,
                HasNextPage = hasNextPage,
                TotalCount = returnOptions?.IncludeTotalCount == true ? found.Count : (int?)null,
                CustomEntityDefinitions = returnOptions?.IncludeCustomEntityDefinition == true ? new List<CustomEntityDefinitionModel> { definition } : new List<CustomEntityDefinitionModel>(),
                CustomEntityFieldDefinitions = returnOptions?.IncludeCustomEntityFieldDefinition == true
                    ? definition.FieldDefinitionsByFieldIdentifier.Values.ToList() : new List<CustomEntityFieldDefinitionModel>(),
                Contacts = ids("Contact").Select(ContactDirector.Contacts.Get).Where(c => c != null).ToList(),
                Projects = ids("ProjectIdentifier").Select(ProjectDirector.Projects.Get).Where(p => p != null).ToList()
            };
        }

        /// <summary>The entity must be defined and each field one of its fields; sets the definition ids on the model.</summary>
        private static CustomEntityDefinitionModel CheckFields(CustomEntityModel customEntity)
        {
            CustomEntityDefinitionModel definition = Definition(customEntity.CustomEntityIdentifier);
            customEntity.CustomEntityDefinitionId = definition.Id;
            foreach (CustomEntityFieldModel field in customEntity.Fields)
            {
                CustomEntityFieldDefinitionModel fieldDefinition;
                if (!definition.FieldDefinitionsByFieldIdentifier.TryGetValue(field.CustomEntityFieldIdentifier, out fieldDefinition))
                {
                    InvalidArgumentException.Throw("Fields.CustomEntityFieldIdentifier");
                }
                field.CustomEntityFieldIdentifier = fieldDefinition.FieldIdentifier;
                field.CustomEntityFieldDefinitionId = fieldDefinition.Id;
            }
            return definition;
        }

        private static CustomEntityDefinitionModel Definition(string entityIdentifier)
        {
            CustomEntityDefinitionModel definition = CustomEntityDefinitionDirector.GetDefinitionForEntityIdentifier(entityIdentifier);
            if (definition == null)
            {
                CustomEntityNotDefinedException.Throw(entityIdentifier);
            }
            return definition;
        }

        private static CustomEntityModel Stored(DomainId id, string entityIdentifier)
        {
            CustomEntityModel stored = Records.Get(id);
            if (stored == null || !string.Equals(stored.CustomEntityIdentifier, entityIdentifier, StringComparison.OrdinalIgnoreCase))
            {
                InputIdNotFoundInDatabaseException.Throw("Id", id);
            }
            return stored;
        }
    }
}
