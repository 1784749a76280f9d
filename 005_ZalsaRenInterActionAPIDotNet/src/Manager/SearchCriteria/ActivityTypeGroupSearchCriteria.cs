/*
 * Cacheable criteria for activity type groups by Id, Name and a starts-with switch.
 * PopulateTransportQueryFields copies all three onto the transport data, converting Id with
 * GetValueAsString.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
	public class ActivityTypeGroupSearchCriteria : CacheSearchCriteria<ActivityTypeGroupSearchCriteriaData>, IBasicIdCriteria
	{
		[CacheCriteria]
		public DomainId Id { get; set; }

		public string Name { get; set; }

		public bool? StartsWithSearch { get; set; }

		protected override void PopulateTransportQueryFields(ActivityTypeGroupSearchCriteriaData transportQueryFields)
		{
			transportQueryFields.Id = GetValueAsString(this.Id);
			transportQueryFields.Name = this.Name;
			transportQueryFields.StartsWithSearch = this.StartsWithSearch;
		}
	}
}
