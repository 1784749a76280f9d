/*
 * Address search criteria. PopulateTransportQueryFields maps the Id, the contact id, one optional
 * folder, the all-folders switch and the address flag filter onto AddressSearchCriteriaData.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Requests;
using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
	public class AddressSearchCriteria : SearchCriteria<AddressSearchCriteriaData>, IBasicIdCriteria
	{
		public AddressSearchCriteria()
		{
			// New criteria start with Actual, Primary and Preferred combined. A caller must
			// replace or clear AddressFlags to search on other address kinds.
			this.AddressFlags = Common.Enumeration.AddressFlags.Actual | Common.Enumeration.AddressFlags.Primary | Common.Enumeration.AddressFlags.Preferred;
		}

		public DomainId Id { get; set; }
		public DomainId ContactId { get; set; }
		public DomainId FolderId { get; set; }
		public bool? SearchAllFolders { get; set; }

		protected override void PopulateTransportQueryFields(AddressSearchCriteriaData transportQueryFields)
		{
			transportQueryFields.Id = GetValueAsString(this.Id);
			transportQueryFields.ContactId = GetValueAsString(this.ContactId);
			// FolderIds is always a new list: empty when FolderId is null, with one entry
			// otherwise.
			transportQueryFields.FolderIds = new List<string>();
			if (this.FolderId != null)
			{
				transportQueryFields.FolderIds.Add(this.FolderId.ToString());
			}
			transportQueryFields.SearchAllFolders = this.SearchAllFolders;
			transportQueryFields.AddressFlags = GetValueAsString(AddressFlags);
		}

		public AddressFlags? AddressFlags { get; set; }
	}
}
