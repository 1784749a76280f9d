// Stands in for the core's AdditionalFieldDefinitionDirector: the contact field definitions of the
// [AdditionalFieldDefinitions] section of InterActionCore.data (global, folder-specific and user fields),
// searched and sorted in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core.Models;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class CoreDirectors
    {
        public AdditionalFieldDefinitionDirector AdditionalFieldDefinitionDirector => new AdditionalFieldDefinitionDirector();
    }

    public class AdditionalFieldDefinitionDirector
    {
        public class FindResult
        {
            public List<AdditionalFieldDefinitionModel> AdditionalFieldDefinitions { get; set; }
            public int? TotalCount { get; set; }
        }

        /// <summary>
        /// Active global fields by default; folder-specific ones when asked for (of the given folder only when one
        /// is named), user fields when asked for. Ordered by name unless sorted otherwise.
        /// </summary>
        public FindResult FindAdditionalFieldDefinitions(AdditionalFieldDefinitionSearchCriteriaModel criteria, AdditionalFieldDefinitionReturnOptionsModel returnOptions, SortModel<AdditionalFieldDefinitionSortFields> sort)
        {
            IEnumerable<ContactAdditionalFieldDefinitionModel> definitions = ReferenceData.Rows("AdditionalFieldDefinitions").Select(r => new ContactAdditionalFieldDefinitionModel
            {
                Id = DomainId.Parse(r[0]),
                Name = r[1],
                DataType = (DataType)Enum.Parse(typeof(DataType), r[2]),
                Description = r[3],
                IsActive = bool.Parse(r[4]),
                FolderId = r[5].Length == 0 ? null : DomainId.Parse(r[5]),
                IsUser = bool.Parse(r[6]),
                DictionariedFieldId = r[7].Length == 0 ? null : r[7],
                PersonCompanyAllowed = r[8]
            });
            if (criteria != null)
            {
                definitions = definitions.Where(d => (criteria.Id == null || d.Id == criteria.Id)
                    && (criteria.Ids == null || criteria.Ids.Contains(d.Id))
                    && ReferenceData.Matches(d.Name, criteria.Name, criteria.StartsWithSearch)
                    && (d.IsActive == true || criteria.IncludeInactive)
                    && (criteria.IsDictionariedField == null || (d.DictionariedFieldId != null) == criteria.IsDictionariedField)
                    && (criteria.DictionariedFieldId == null || d.DictionariedFieldId == criteria.DictionariedFieldId)
                    && (d.IsUser == true ? criteria.IncludeAllUserCustomFields
                        : d.FolderId == null ? criteria.IncludeGlobal
                        : (criteria.IncludeFolderSpecific || criteria.FolderId != null) && (criteria.FolderId == null || d.FolderId == criteria.FolderId)));
            }
            List<AdditionalFieldDefinitionModel> found = (sort != null ? sort.Sort(definitions) : definitions.OrderBy(d => d.Name).ToList())
                .Cast<AdditionalFieldDefinitionModel>().ToList();
            return new FindResult
            {
                AdditionalFieldDefinitions = returnOptions == null || returnOptions.IncludeQueryResults ? found : null,
                TotalCount = returnOptions == null || returnOptions.IncludeTotalCount ? found.Count : (int?)null
            };
        }
    }
}
