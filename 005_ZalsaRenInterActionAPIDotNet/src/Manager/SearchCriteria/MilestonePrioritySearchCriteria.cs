/*
 * Milestone-priority criteria for the cached lookup path: Id is a cache key, and IncludeInactive
 * satisfies IBasicActiveCriteria.
 */
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class MilestonePrioritySearchCriteria : CacheSearchCriteria<MilestonePrioritySearchCriteriaData>, IBasicActiveCriteria
    {

        #region Query Properties

        [CacheCriteria]
        public DomainId Id { get; set; }

        /// <summary>
        /// IncludeInactive starts as true, so a fresh instance reports true until a caller sets
        /// false or null. It is not marked as a cache key.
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
        /// Writes nothing to the transport request, so neither property reaches it from here.
        /// </summary>
        protected override void PopulateTransportQueryFields(MilestonePrioritySearchCriteriaData transportQueryFields)
        {
        }


    }
}
