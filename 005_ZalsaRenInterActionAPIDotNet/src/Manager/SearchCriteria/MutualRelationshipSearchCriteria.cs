/*
 * Criteria pairing a contact with a related contact; each id is copied to the transport request as
 * its ToString text.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class MutualRelationshipSearchCriteria : SearchCriteria<MutualRelationshipSearchCriteriaData>
    {
        public DomainId ContactId { get; set; } 
        public DomainId RelatedContactId { get; set; }

        protected override void PopulateTransportQueryFields(MutualRelationshipSearchCriteriaData transportQueryFields)
        {
            // Null ids are skipped, leaving that transport field as it was, so either id may be
            // supplied alone.
            if (ContactId != null)
            {
                transportQueryFields.ContactId = ContactId.ToString();
            }

            if (RelatedContactId != null)
            {
                transportQueryFields.RelatedContactId = RelatedContactId.ToString();
            }
        }
    }
}
