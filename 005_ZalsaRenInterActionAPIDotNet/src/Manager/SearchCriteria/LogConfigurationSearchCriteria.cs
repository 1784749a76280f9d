/*
 * Log-configuration criteria whose four properties are all marked as cache keys. Only
 * ApplicationId, Priority and IpAddress are written to the transport request; Id takes part in
 * caching only.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class LogConfigurationSearchCriteria : CacheSearchCriteria<LogConfigurationSearchCriteriaData>, IBasicIdCriteria
    {
        #region Query Properties

        [CacheCriteria]
        public DomainId ApplicationId { get; set; }

        [CacheCriteria]
        public LogLevel? Priority { get; set; }

        [CacheCriteria]
        public string IpAddress { get; set; }

        #endregion

        protected override void PopulateTransportQueryFields(LogConfigurationSearchCriteriaData transportQueryFields)
        {
            if (ApplicationId != null)
            {
                // Only the SingleId part of the application id is sent.
                transportQueryFields.ApplicationId = ApplicationId.SingleId;
            }

            if (Priority != null)
            {
                // The enum member's name is sent in the LevelLessThanOrEqualTo field rather than a
                // field named after Priority.
                transportQueryFields.LevelLessThanOrEqualTo = Priority.Value.ToString();
            }

            // Null or empty addresses leave the transport field unset.
            if (!string.IsNullOrEmpty(IpAddress))
            {
                transportQueryFields.IpAddress = IpAddress;
            }
        }


        [CacheCriteria]
        public DomainId Id { get; set; }
    }
}
