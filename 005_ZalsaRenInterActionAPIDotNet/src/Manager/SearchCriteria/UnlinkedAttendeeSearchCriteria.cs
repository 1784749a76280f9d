/*
 * Criteria that look up one unlinked attendee by id, written to the transport request through the
 * base GetValueAsString helper.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class UnlinkedAttendeeSearchCriteria : SearchCriteria<UnlinkedAttendeeSearchCriteriaData>
    {
        public DomainId Id { get; set; }

        protected override void PopulateTransportQueryFields(UnlinkedAttendeeSearchCriteriaData transportQueryFields)
        {
            transportQueryFields.Id = GetValueAsString(Id);
        }
    }
}
