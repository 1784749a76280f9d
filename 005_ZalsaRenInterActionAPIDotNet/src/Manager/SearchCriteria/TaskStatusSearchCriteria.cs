/*
 * Cache-backed criteria for task statuses offering an id and an IncludeInactive flag; Id is the
 * only property marked CacheCriteria.
 */
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class TaskStatusSearchCriteria : CacheSearchCriteria<TaskStatusSearchCriteriaData>, IBasicActiveCriteria, IBasicIdCriteria, IBasicCriteria
    {
        [CacheCriteria]
        public Interface.Foundation.Common.DomainId Id { get; set; }

        /// <summary>
        /// Starts as true, so a new instance already asks for inactive entries unless a caller sets
        /// false or null.
        /// </summary>
        private bool? m_IncludeInactive = true;

        public bool? IncludeInactive
        {
            get { return this.m_IncludeInactive; }
            set { this.m_IncludeInactive = value; }
        }

        protected override void PopulateTransportQueryFields(TaskStatusSearchCriteriaData transportQueryFields)
        {
        }
    }
}
