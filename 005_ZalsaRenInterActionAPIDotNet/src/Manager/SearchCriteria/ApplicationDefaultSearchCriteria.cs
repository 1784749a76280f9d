/*
 * Cacheable criteria for application defaults by Id and Name. PopulateTransportQueryFields copies
 * both onto the transport data, converting Id with GetValueAsString.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
	public class ApplicationDefaultSearchCriteria : CacheSearchCriteria<ApplicationDefaultSearchCriteriaData>, IBasicIdCriteria
	{
		[CacheCriteria]
		public DomainId Id { get; set; }

		public string Name { get; set; }

		protected override void PopulateTransportQueryFields(ApplicationDefaultSearchCriteriaData transportQueryFields)
		{
			transportQueryFields.Id = GetValueAsString(this.Id);
			transportQueryFields.Name = this.Name;
		}
	}
}
