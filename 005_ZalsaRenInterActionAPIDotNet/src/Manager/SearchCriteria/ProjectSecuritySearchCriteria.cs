/*
 * Project-security criteria keyed by a list of project ids, which is also the cache key; the ids
 * reach the transport request as a new list of strings.
 */
using System.Collections.Generic;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class ProjectSecuritySearchCriteria : CacheSearchCriteria<ProjectSecuritySearchCriteriaData>, IBasicCriteria
    {
        #region Query Properties
        
        [CacheCriteria]
        public List<DomainId> ProjectIds { get; set; }
        #endregion

        protected override void PopulateTransportQueryFields(ProjectSecuritySearchCriteriaData transportQueryFields)
        {
            List<string> projectIdsAsStrings = new List<string>();

            // ProjectIds must be non-null, since a null list throws here; an empty list sends an
            // empty string list.
            foreach (DomainId projectId in ProjectIds)
            {
                projectIdsAsStrings.Add(projectId.ToString());
            }

            transportQueryFields.ProjectIds = projectIdsAsStrings;
        }
    }
}
