/*
 * Holds the filters for an activity search and copies them onto ActivitySearchCriteriaData when
 * PopulateTransportQueryFields is called. Plain values such as the summary and flags pass through
 * unchanged. Identifiers and enum values go through the inherited GetValueAsString. Related domain
 * objects (type, group, originator, project, folder, contact) contribute only their Id, and only
 * when the object is set.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Activities;
using ZalsaRen.InterAction.API.DotNet.Domain.Appointments;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
	public class ActivitySearchCriteria : SearchCriteria<ActivitySearchCriteriaData>
	{
		public DomainId Id { get; set; }
		
		public string Summary { get; set; }
		
		public SimpleDateRange ActivityDateRange { get; set; }

		public ActivityType ActivityType { get; set; }
		
        public ActivityTypeGroup ActivityTypeGroup { get; set; }
		
        public User Originator { get; set; }
		
        public bool? IsAvailableToClients { get; set; }
		
        public Project Project { get; set; }
		
        public Folder Folder { get; set; }
		
        public Contact Contact { get; set; }
		
        public ActivityRegardingSearchTypeIndicator? ActivityRegardingSearchType { get; set; }
		
        public bool? StartsWithSearch { get; set; }

		protected override void PopulateTransportQueryFields(ActivitySearchCriteriaData transportQueryFields)
		{
			transportQueryFields.Id = GetValueAsString(this.Id);
			transportQueryFields.Summary = this.Summary;
			// Each end of the range is converted on its own, so a range with only FromDate sends a
			// null ToDate. A set date passes through GlobalDateTime.CreateUnspecifiedDateTime
			// before ToString.
			if (this.ActivityDateRange != null)
			{
				transportQueryFields.ActivityDateRange = new SimpleDateRangeData();
				transportQueryFields.ActivityDateRange.FromDate = (this.ActivityDateRange.FromDate == null) ? null : GlobalDateTime.CreateUnspecifiedDateTime(this.ActivityDateRange.FromDate.Value).ToString();
				transportQueryFields.ActivityDateRange.ToDate = (this.ActivityDateRange.ToDate == null) ? null : GlobalDateTime.CreateUnspecifiedDateTime(this.ActivityDateRange.ToDate.Value).ToString();
			}
			// These null checks keep an unset object from being dereferenced for its Id. When the
			// object is unset, its transport id field is left untouched.
			if(this.ActivityType != null)
			{
				transportQueryFields.ActivityTypeId = GetValueAsString(this.ActivityType.Id);
			}
			if(this.ActivityTypeGroup != null)
			{
				transportQueryFields.ActivityTypeGroupId = GetValueAsString(this.ActivityTypeGroup.Id);
			}
			if(this.Originator != null)
			{
				transportQueryFields.OriginatorId = GetValueAsString(this.Originator.Id);
			}
			// Nullable flags are copied straight across, so null is sent as null.
			transportQueryFields.IsAvailableToClients = this.IsAvailableToClients;
			if(this.Project != null)
			{
				transportQueryFields.ProjectId = GetValueAsString(this.Project.Id);
			}
			if(this.Folder != null)
			{
				transportQueryFields.FolderId = GetValueAsString(this.Folder.Id);
			}
			if(this.Contact != null)
			{
				transportQueryFields.ContactId = GetValueAsString(this.Contact.Id);
			}
			// The regarding type is converted only when it has a value. Otherwise the transport
			// field keeps whatever it already held.
			if (this.ActivityRegardingSearchType != null)
			{
				transportQueryFields.ActivityRegardingSearchType = GetValueAsString(this.ActivityRegardingSearchType);
			}
			transportQueryFields.StartsWithSearch = this.StartsWithSearch;
		}
	}
}
