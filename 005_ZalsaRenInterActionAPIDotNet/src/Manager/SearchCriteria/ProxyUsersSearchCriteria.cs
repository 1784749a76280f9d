/*
 * Search criteria for proxy users that writes a user id and a ProxyUse value into
 * ProxyUsersSearchCriteriaData as strings.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;

using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class ProxyUsersSearchCriteria : SearchCriteria<ProxyUsersSearchCriteriaData>, IBasicCriteria
    {
        public Interface.Foundation.Common.DomainId UserId { get; set; }
        public ProxyUse IsAProxy { get; set; }

        protected override void PopulateTransportQueryFields(ProxyUsersSearchCriteriaData transportQueryFields)
        {
            transportQueryFields.UserId = this.GetValueAsString(UserId);
            // IsAProxy is a non-nullable enum, so text is always sent; one never assigned sends
            // the text of its zero value.
            transportQueryFields.IsAProxy = this.IsAProxy.ToString();
        }

    }
}
