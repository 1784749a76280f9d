/*
 * Filters contacts of one activity; the only criterion is ActivityId, which goes through the base
 * GetValueAsString, so an unset id is sent as null.
 */
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
	public class ActivityContactSearchCriteria : SearchCriteria<ActivityContactSearchCriteriaData>
    {
        public DomainId ActivityId { get; set; }


		protected override void PopulateTransportQueryFields(ActivityContactSearchCriteriaData transportQueryFields)
		{
			transportQueryFields.ActivityId = GetValueAsString(ActivityId);
		}
	}
}
