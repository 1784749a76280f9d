/*
 * Criteria holding one contact id, written to the transport object as text through the base
 * GetValueAsString helper when query fields are built.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class CoworkerConnectionSearchCriteria : SearchCriteria<CoworkerConnectionSearchCriteriaData>
    {
        public DomainId ContactId { get; set; }

        protected override void PopulateTransportQueryFields(CoworkerConnectionSearchCriteriaData transportQueryFields)
        {
            transportQueryFields.ContactId = GetValueAsString(ContactId);
        }
    }
}
