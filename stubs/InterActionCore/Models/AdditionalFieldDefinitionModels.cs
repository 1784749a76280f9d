// Stands in for the core's additional field definition search models and its contact field definition
// (ZalsaRen.InterAction.API.Core.Models): the criteria and options FindAdditionalFieldDefinitions reads.
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.Core.Models
{
    /// <summary>A definition of a contact field: global, of one folder, or a user's own custom field.</summary>
    public class ContactAdditionalFieldDefinitionModel : AdditionalFieldDefinitionModel
    {
        public DomainId FolderId { get; set; }
        public bool? IsUser { get; set; }
        public string PersonCompanyAllowed { get; set; }
    }

    public class AdditionalFieldDefinitionSearchCriteriaModel
    {
        public AdditionalFieldDefinitionSearchCriteriaModel(AdditionalFieldDefinitionSearchCriteriaData data)
        {
            Id = string.IsNullOrEmpty(data.Id) ? null : DomainId.Parse(data.Id);
            Ids = data.Ids == null || data.Ids.Count == 0 ? null : data.Ids.Select(DomainId.Parse).ToList();
            Name = data.Name;
            StartsWithSearch = data.StartsWithSearch ?? false;
            IncludeGlobal = data.IncludeGlobal ?? true;
            IncludeFolderSpecific = data.IncludeFolderSpecific ?? false;
            IncludeAllUserCustomFields = data.IncludeAllUserCustomFields ?? false;
            FolderId = string.IsNullOrEmpty(data.FolderId) ? null : DomainId.Parse(data.FolderId);
            IncludeInactive = data.IncludeInactive ?? false;
            IsDictionariedField = data.IsDictionariedField;
            DictionariedFieldId = string.IsNullOrEmpty(data.DictionariedFieldId) ? null : data.DictionariedFieldId;
        }

        public DomainId Id { get; }
        public List<DomainId> Ids { get; }
        public string Name { get; }
        public bool StartsWithSearch { get; }
        public bool IncludeGlobal { get; }
        public bool IncludeFolderSpecific { get; }
        public bool IncludeAllUserCustomFields { get; }
        public DomainId FolderId { get; }
        public bool IncludeInactive { get; }
        public bool? IsDictionariedField { get; }
        public string DictionariedFieldId { get; }
    }

    public class AdditionalFieldDefinitionReturnOptionsModel
    {
        public AdditionalFieldDefinitionReturnOptionsModel(AdditionalFieldDefinitionReturnOptionsData data)
        {
            IncludeTotalCount = data.IncludeTotalCount ?? true;
            IncludeQueryResults = data.IncludeQueryResults ?? true;
        }

        public bool IncludeTotalCount { get; }
        public bool IncludeQueryResults { get; }
    }
}
