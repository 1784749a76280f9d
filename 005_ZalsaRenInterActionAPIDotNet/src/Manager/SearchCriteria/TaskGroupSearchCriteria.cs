/*
 * Task group criteria with a cache-keyed Id and an IncludeInactive flag that defaults to true.
 * Populating the transport fields copies neither value onto the request.
 */
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
	public class TaskGroupSearchCriteria : CacheSearchCriteria<TaskGroupSearchCriteriaData>, IBasicActiveCriteria, IBasicIdCriteria, IBasicCriteria
	{
        #region Properties

        [Cache.CacheCriteria]
        public Interface.Foundation.Common.DomainId Id { get; set; }

        public bool? IncludeInactive
        {
            get { return this.m_IncludeInactive; }
            set { this.m_IncludeInactive = value; }
        }
        /// <summary>
        /// Starts as true, so inactive groups are included unless the caller sets otherwise.
        /// </summary>
        private bool? m_IncludeInactive = true;
        #endregion


      protected override void PopulateTransportQueryFields(TaskGroupSearchCriteriaData transportQueryFields)
		{
		}
	}
}
