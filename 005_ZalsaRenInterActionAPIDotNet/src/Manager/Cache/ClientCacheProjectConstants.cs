/*
 * Answers project constant lookups from a per-process cache of ProjectConstant objects.
 * RetrieveDomainObjectsFromCache gets the cached matches and takes one of two paths. If an Id is
 * given, it looks the constant up by Id and refreshes the cache once on a miss. Otherwise it
 * filters the matches by project type id.
 */
using System;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.REST.Proxy;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Cache
{
    internal class ClientCacheProjectConstants : ClientCachePerProcess<ProjectConstant, ProjectConstantSearchCriteria>
    {
        internal ClientCacheProjectConstants(Connection connection, ServerMethod<ProjectConstant, ProjectConstantSearchCriteria> method, ProjectConstantSearchCriteria criteria)
            : base(connection, method, criteria) { }

        /// <summary>
        /// Retrieve objects from the cache
        /// </summary>
        /// <param name="matches"></param>
        /// <param name="criteria"></param>
        /// <returns></returns>
        protected override List<ProjectConstant> RetrieveDomainObjectsFromCache(List<ProjectConstant> matches, IBasicCriteria criteria)
        {
           // The criteria must be a ProjectConstantSearchCriteria; any other type makes this cast
           // throw InvalidCastException.
           ProjectConstantSearchCriteria searchCriteria = (ProjectConstantSearchCriteria)criteria;
            List<ProjectConstant> projectConstants = new List<ProjectConstant>();

            // A set Id takes priority, and ProjectTypeId is then ignored; at most one constant is
            // returned because the scan stops at the first match.
            if (searchCriteria.Id != null)
            {
                // Find the Constant based on the id given.
               foreach (ProjectConstant pConstant in matches)
               {
                   if (pConstant.Id == searchCriteria.Id)
                   {
                       projectConstants.Add(pConstant);
                       break;
                    }
                }

                // On a miss the cache is refreshed and scanned once more; if the constant is still
                // absent the list comes back empty rather than throwing.
                if(projectConstants.Count == 0)
                {
                    RefreshCache();

                    matches = CachedItems.GetValues();
                    foreach (ProjectConstant pConstant in matches)
                    {
                        if(pConstant.Id == searchCriteria.Id)
                        {
                            projectConstants.Add(pConstant); ;
                            break;
                        }
                    }

                }
            }
            else
            {
                DomainId projectTypeId = searchCriteria.ProjectTypeId;

                // Just create a new copy.
                projectConstants = new List<ProjectConstant>(matches);

                // Remove any record that doesn't have the right Project Type Id.
                foreach (ProjectConstant pConstant in matches)
                {
                    // Items are removed from the copy while the loop walks the original matches,
                    // so the list being enumerated never changes mid-loop. For example, matches of
                    // types T1, T2, T1 searched with type T1 leave the two T1 constants in their
                    // original order.
                    if (pConstant.ProjectTypeId != projectTypeId)
                    {
                        projectConstants.Remove(pConstant);
                    }
                }
            }

            return projectConstants;
        }
    }
}
