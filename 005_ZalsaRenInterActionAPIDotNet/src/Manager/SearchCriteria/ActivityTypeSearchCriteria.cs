/*
 * Cacheable criteria for activity types. PopulateTransportQueryFields copies them to
 * ActivityTypeSearchCriteriaData, converting the ids with GetValueAsString and passing the flags,
 * name and starts-with switch through unchanged.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
	public class ActivityTypeSearchCriteria : CacheSearchCriteria<ActivityTypeSearchCriteriaData>, IBasicIdCriteria
	{
		/// <summary>
		/// Id is the only property here marked CacheCriteria; GroupId and the other filters are
		/// not.
		/// </summary>
		[CacheCriteria]
		public DomainId Id { get; set; }

		public DomainId GroupId { get; set; }

		public bool? IsSearchable { get; set; }

		public bool? IsUserCreatable { get; set; }

		public bool? IsWatchable { get; set; }

		public ActivityTypeLinkIndicator? LinkIndicator { get; set; }

		public string Name { get; set; }

		public bool? StartsWithSearch { get; set; }

		protected override void PopulateTransportQueryFields(ActivityTypeSearchCriteriaData transportQueryFields)
		{
			transportQueryFields.Id = GetValueAsString(this.Id);
			transportQueryFields.GroupId = GetValueAsString(this.GroupId);
			transportQueryFields.IsSearchable = this.IsSearchable;
			transportQueryFields.IsUserCreatable = this.IsUserCreatable;
			transportQueryFields.IsWatchable = this.IsWatchable;
			// LinkIndicator is sent as the enum's ToString text, and only when it has a value.
			// When it is unset, the transport field is left alone.
			if (this.LinkIndicator != null)
			{
				transportQueryFields.LinkIndicator = this.LinkIndicator.ToString();
			}
			transportQueryFields.Name = this.Name;
			transportQueryFields.StartsWithSearch = this.StartsWithSearch;
		}
	}
}
