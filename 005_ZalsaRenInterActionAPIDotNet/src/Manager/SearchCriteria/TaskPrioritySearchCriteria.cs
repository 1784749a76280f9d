/*
 * Cache-backed criteria for task priorities offering an id and an IncludeInactive flag; Id is the
 * only property marked CacheCriteria.
 */
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class TaskPrioritySearchCriteria : CacheSearchCriteria<TaskPrioritySearchCriteriaData>, IBasicActiveCriteria, IBasicIdCriteria, IBasicCriteria
    {
        [CacheCriteria]
        public Interface.Foundation.Common.DomainId Id { get; set; }

        /// <summary>
        /// Starts as true, unlike criteria whose IncludeInactive is an auto-property that starts as
        /// null, so a new instance already asks for inactive entries.
        /// </summary>
        private bool? m_IncludeInactive = true;

        public bool? IncludeInactive
        {
            get { return this.m_IncludeInactive; }
            set { this.m_IncludeInactive = value; }
        }

        protected override void PopulateTransportQueryFields(TaskPrioritySearchCriteriaData transportQueryFields)
        {
        }
    }
}
