/*
 * Cacheable criteria for additional field definitions, which PopulateTransportQueryFields copies
 * onto AdditionalFieldDefinitionSearchCriteriaData. Only Id, the Ids list and IncludeInactive
 * carry the CacheCriteria mark; the other filters do not.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.Transport.Requests;
using System.Collections.Generic;
using System.Linq;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
	public class AdditionalFieldDefinitionSearchCriteria : CacheSearchCriteria<AdditionalFieldDefinitionSearchCriteriaData>, IBasicIdCriteria
	{
		[CacheCriteria]
		public DomainId Id { get; set; }

		[CacheCriteria]
		public List<DomainId> Ids { get; set; }

		public string Name { get; set; }

		public bool? StartsWithSearch { get; set; }

		public bool? IncludeGlobal { get; set; }

		public bool? IncludeFolderSpecific { get; set; }

		public bool? IncludeAllUserCustomFields { get; set; }

		public DomainId FolderId { get; set; }

		[CacheCriteria]
		public bool? IncludeInactive { get; set; }

		public bool? IsDictionariedField { get; set; }

		public DomainId DictionariedFieldId { get; set; }

		protected override void PopulateTransportQueryFields(AdditionalFieldDefinitionSearchCriteriaData transportQueryFields)
		{
			transportQueryFields.Id = GetValueAsString(this.Id);
			// A null or empty Ids list sends nothing and leaves the transport Ids as they were.
			// Otherwise each id becomes its ToString text, so two ids give a list of two strings.
			if (this.Ids != null && this.Ids.Count > 0)
			{
				transportQueryFields.Ids = this.Ids.Select(id => id.ToString()).ToList();
			}

			transportQueryFields.Name = this.Name;
			transportQueryFields.StartsWithSearch = this.StartsWithSearch;
			transportQueryFields.IncludeGlobal = this.IncludeGlobal;
			transportQueryFields.IncludeFolderSpecific = this.IncludeFolderSpecific;
			transportQueryFields.IncludeAllUserCustomFields = this.IncludeAllUserCustomFields;
			// FolderId and DictionariedFieldId are converted with ToString directly, so each is
			// checked for null first.
			if (FolderId != null)
			{
				transportQueryFields.FolderId = FolderId.ToString();
			}
			transportQueryFields.IncludeInactive = this.IncludeInactive;
			transportQueryFields.IsDictionariedField = this.IsDictionariedField;
			if (DictionariedFieldId != null)
			{
				transportQueryFields.DictionariedFieldId = DictionariedFieldId.ToString();
			}
		}
	}
}
