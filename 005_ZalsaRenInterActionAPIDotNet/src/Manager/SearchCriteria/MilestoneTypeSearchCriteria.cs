/*
 * Milestone-type criteria for the cached lookup path: Id is a cache key, and IncludeInactive
 * implements IBasicActiveCriteria.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class MilestoneTypeSearchCriteria : CacheSearchCriteria<MilestoneTypeSearchCriteriaData>, IBasicActiveCriteria
    {

        #region Query Properties

        [CacheCriteria]
        public DomainId Id { get; set; }

        /// <summary>
        /// Starts at true, so an untouched instance reads true; only an explicit false or null
        /// changes it. It is not marked for caching.
        /// </summary>
        private bool? m_IncludeInactive = true;
        public bool? IncludeInactive
        {
            get
            {
                return m_IncludeInactive;
            }

            set
            {
                m_IncludeInactive = value;
            }
        }

        #endregion

        /// <summary>
        /// Empty override: no property of this class is written into the transport request.
        /// </summary>
        protected override void PopulateTransportQueryFields(MilestoneTypeSearchCriteriaData transportQueryFields)
        {
        }


    }
}
