/*
 * Filters contacts of one appointment by AppointmentId alone; the id is converted with the base
 * GetValueAsString, so leaving it unset sends null.
 */
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
	public class AppointmentContactSearchCriteria : SearchCriteria<AppointmentContactSearchCriteriaData>
    {
        public DomainId AppointmentId { get; set; }


		protected override void PopulateTransportQueryFields(AppointmentContactSearchCriteriaData transportQueryFields)
		{
			transportQueryFields.AppointmentId = GetValueAsString(AppointmentId);
		}
	}
}
