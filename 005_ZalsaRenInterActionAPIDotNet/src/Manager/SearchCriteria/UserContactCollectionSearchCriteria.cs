/*
 * User contact-collection criteria filtering by user id, collection id and account name; only
 * values that are set reach the transport request.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class UserContactCollectionSearchCriteria : SearchCriteria<UserContactCollectionSearchCriteriaData>
    {
        public DomainId UserId { get; set; }

        public DomainId CollectionId { get; set; }

        public string UserAccountName { get; set; }

        protected override void PopulateTransportQueryFields(UserContactCollectionSearchCriteriaData transportQueryFields)
        {
            // Null ids are skipped rather than passed to GetValueAsString.
            if (this.UserId != null)
            {
                transportQueryFields.UserId = GetValueAsString(this.UserId);
            }

            if (this.CollectionId != null)
            {
                transportQueryFields.CollectionId = GetValueAsString(this.CollectionId);
            }

            // Names that are null, empty or only whitespace are skipped; any other name is sent
            // unchanged, spaces included.
            if (!string.IsNullOrWhiteSpace(this.UserAccountName))
            {
                transportQueryFields.UserAccountName = this.UserAccountName;
            }
        }
    }
}
