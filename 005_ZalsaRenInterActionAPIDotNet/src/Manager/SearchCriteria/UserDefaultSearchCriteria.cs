/*
 * User-default criteria made of a user id, a default id, a name and a starts-with flag, all copied
 * to the transport request on every call with no null checks in this class.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class UserDefaultSearchCriteria : SearchCriteria<UserDefaultSearchCriteriaData>
    {
        public DomainId UserId { get; set; }
        public DomainId UserDefaultId { get; set; }
        public string Name { get; set; }
        public bool StartsWithSearch { get; set; }

        protected override void PopulateTransportQueryFields(UserDefaultSearchCriteriaData transportQueryFields)
        {
            transportQueryFields.UserId = GetValueAsString(this.UserId);
            transportQueryFields.UserDefaultId = GetValueAsString(this.UserDefaultId);
            transportQueryFields.Name = this.Name;
            // StartsWithSearch is a plain bool, so false is sent even when it was never set.
            transportQueryFields.StartsWithSearch = this.StartsWithSearch;
        }
    }
}
